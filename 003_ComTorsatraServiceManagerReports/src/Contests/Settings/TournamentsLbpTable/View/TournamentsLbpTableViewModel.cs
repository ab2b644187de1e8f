/*
 * Backs the tournament LBP-table settings editor, which works in one of two modes. In simple mode
 * a single table with no condition is edited through SimpleExpressionTableViewModel. Otherwise
 * Conditions holds one ExtendedCondition per table, each carrying an LbpTableData. SetData fills
 * the formula menu and condition objects from the editor config. SetDefault or SetParameters then
 * sets the mode and tables, and Save turns the current mode's data back into parameters. Points
 * multipliers live in a WalletRangedValues that is edited in a separate window and attached on
 * save only when IsPointsMultipliers is set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SessionBased.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.LbpTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Parameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.View;

internal class TournamentsLbpTableViewModel : ContestParametersViewModel, IGamesFilterViewModelContainer, IPlayersFilterViewModelContainer
{
    /// <summary>
    /// Needed by the wallet ranges and by the multipliers window factory.
    /// </summary>
    private readonly SessionContext context;

    private readonly ExtendedConditionsControl.FormulaMenuCreator formulaMenuCreator;

    /// <summary>
    /// Decides in Save whether the wallet ranges are attached to the saved parameters.
    /// </summary>
    private bool isPointsMultipliers;
    private bool simpleExpression;
    private IReadOnlyDictionary<string, BLConditionObject> conditionObjects;
    private ObservableCollection<ExtendedConditionsControl.IMenuItem> formulaParameterMenuItems;
    private LbpTableViewModel simpleExpressionTableViewModel;
    private ObservableCollection<ExtendedConditionsControl.ExtendedCondition> conditions;
    private string conditionErrors;
    /// <summary>
    /// Never edited in place: SetParameters and the multipliers window's Saved handler each replace
    /// it with a new instance.
    /// </summary>
    private WalletRangedValues walletPointsMultipliers;

    /// <summary>
    /// A single range built from 0.01M and 1 seeds the wallet until loaded or saved ranges replace
    /// it.
    /// </summary>
    private readonly RangedValue[] defaultMultipliers =
    {
        new(0.01M, 1)
    };

    public TournamentsLbpTableViewModel(
        GamesFilterViewModel gamesFilterViewModel,
        AccessRuleSingleSelectionViewModel playersFilterViewModel,
        ConditionsData conditionsData,
        string defaultCurrency,
        SessionContext context
    )
    {
        this.context = context;
        ConditionsData = conditionsData;
        // Built once with the tournament parameter set and the default currency, and reused by
        // each SetData call.
        formulaMenuCreator = new ExtendedConditionsControl.FormulaMenuCreator(ParameterConsts.TOURNAMENT, defaultCurrency);

        walletPointsMultipliers = new WalletRangedValues(
            defaultMultipliers,
            new PositiveValueSpecification(),
            context);

        GamesFilterViewModel = gamesFilterViewModel;
        AccessRulesViewModel = playersFilterViewModel;
        Conditions = new ObservableCollection<ExtendedConditionsControl.ExtendedCondition>();
        // The collection created here is watched; a collection assigned later through
        // SetParameters is watched there too.
        Conditions.CollectionChanged += (_, _) => Validate("Conditions");
        
        OpenMultipliersCommand = new DelegateCommand(OpenMultipliers);
    }

    public ICommand OpenMultipliersCommand { get; }

    public ConditionsData ConditionsData { get; }
    public GamesFilterViewModel GamesFilterViewModel { get; }
    public AccessRuleSingleSelectionViewModel AccessRulesViewModel { get; }

    public bool SimpleExpression
    {
        get => simpleExpression;
        set => SetPropertyValue(ref simpleExpression, value);
    }

    public IReadOnlyDictionary<string, BLConditionObject> ConditionObjects
    {
        get => conditionObjects;
        set => SetPropertyValue(ref conditionObjects, value);
    }

    public ObservableCollection<ExtendedConditionsControl.IMenuItem> FormulaParameterMenuItems
    {
        get => formulaParameterMenuItems;
        set => SetPropertyValue(ref formulaParameterMenuItems, value);
    }

    public LbpTableViewModel SimpleExpressionTableViewModel
    {
        get => simpleExpressionTableViewModel;
        set => SetPropertyValue(ref simpleExpressionTableViewModel, value);
    }

    public ObservableCollection<ExtendedConditionsControl.ExtendedCondition> Conditions
    {
        get => conditions;
        set => SetPropertyValue(ref conditions, value);
    }

    /// <summary>
    /// Revalidates Conditions only when the text actually changes, so the error list follows the
    /// latest value.
    /// </summary>
    public string ConditionErrors
    {
        get => conditionErrors;
        set
        {
            if (SetPropertyValue(ref conditionErrors, value))
            {
                OnConditionErrorsChanged();
            }
        }
    }

    private void OnConditionErrorsChanged()
    {
        Validate("Conditions");
    }

    public bool IsPointsMultipliers
    {
        get => isPointsMultipliers;
        set => SetPropertyValue(ref isPointsMultipliers, value);
    }

    public override WebDocPage DocLink => WebDocPages.DOCS_URL_CONTESTS_TLT_START;

    /// <summary>
    /// Reads only the tournament LBP-table part of the editor config.
    /// </summary>
    public override void SetData(ContestEditorConfig contestEditorConfig)
    {
        var data = contestEditorConfig.TournamentLbpTableConfig;
        FormulaParameterMenuItems = formulaMenuCreator.Create(data.FormulaParameters);
        ConditionObjects = data.ConditionObjects;
    }

    /// <summary>
    /// Starts in simple mode with one empty table. Conditions stays the empty collection made by
    /// the constructor.
    /// </summary>
    public override void SetDefault(ContestSettingBean bean)
    {
        SimpleExpression = true;
        SimpleExpressionTableViewModel = new LbpTableViewModel(new TltPointsTable());
    }

    /// <summary>
    /// The cast throws for any other parameter type, and First throws when Tables is empty. Simple
    /// mode is chosen only for exactly one table whose Condition is null or empty. Two tables, or
    /// one table with condition "x", go to the conditions list.
    /// </summary>
    public override void SetParameters(ContestSettingParameters contestSettingParameters)
    {
        var parameters = (TournamentLbpTableContestSettingParameters)contestSettingParameters;

        var tables = parameters.Tables;
        var firstTable = tables.First();

        SimpleExpression = tables.Count == 1 && string.IsNullOrEmpty(firstTable.Condition);
        if (SimpleExpression)
        {
            SimpleExpressionTableViewModel = new LbpTableViewModel(firstTable);
        }
        else
        {
            Conditions = new ObservableCollection<ExtendedConditionsControl.ExtendedCondition>(tables.Select(CreateCondition));
            Conditions.CollectionChanged += (_, _) => Validate("Conditions");
        }

        // WithRanges returns a new wallet that keeps the same specification and context. The flag
        // turns on only when at least one range was loaded.
        IsPointsMultipliers = parameters.PointsMultipliers.Any();
        walletPointsMultipliers = walletPointsMultipliers.WithRanges(parameters.PointsMultipliers);
    }

    private static ExtendedConditionsControl.ExtendedCondition CreateCondition(TltPointsTable table)
    {
        return new ExtendedConditionsControl.ExtendedCondition(table.Condition, new LbpTableData(table));
    }

    public override void SetReadOnly()
    {
        base.SetReadOnly();
        SimpleExpressionTableViewModel.IsReadOnly = true;
    }

    /// <summary>
    /// The window opens non-modally, so this returns at once. The wallet is replaced only if the
    /// window raises Saved; closing without saving keeps the earlier ranges.
    /// </summary>
    private void OpenMultipliers()
    {
        var vm = new PointsMultipliersViewModelFactory(context).Tlt(walletPointsMultipliers, IsReadOnly);
        vm.Saved += _ => { walletPointsMultipliers = vm.GetPointsMultipliers(); };
        var window = new PointsMultipliersWindow(vm);
        window.Show();
    }

    /// <summary>
    /// Only the current mode's data is saved: a simple-mode save ignores Conditions, and a
    /// conditions-mode save ignores the simple table. Multipliers are skipped when
    /// IsPointsMultipliers is off, even if ranges were edited.
    /// </summary>
    public override ContestSettingParameters Save()
    {
        List<TltPointsTable> tables;
        if (!SimpleExpression)
        {
            tables = Conditions.Select(GetPointsTable).ToList();
        }
        else
        {
            tables = new List<TltPointsTable>();
            tables.Add(SimpleExpressionTableViewModel.Save());
        }

        var parameters = new TournamentLbpTableContestSettingParameters(tables);
        if (IsPointsMultipliers)
        {
            parameters.SetPointsMultipliers(walletPointsMultipliers.Ranges);
        }

        return parameters;
    }

    /// <summary>
    /// Assumes Data is an LbpTableData, as both this class and the node factory create. It writes
    /// the condition text onto the table that the data object holds and returns that same instance.
    /// </summary>
    private static TltPointsTable GetPointsTable(ExtendedConditionsControl.ExtendedCondition condition)
    {
        var pointsTable = ((LbpTableData)condition.Data).Table;
        pointsTable.Condition = condition.Condition;
        return pointsTable;
    }

    /// <summary>
    /// Checks apply only in conditions mode. Both errors can be returned together: one for an empty
    /// list and one carrying ConditionErrors text.
    /// </summary>
    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        if (!SimpleExpression && propertyName == nameof(Conditions))
        {
            if (Conditions.Count == 0)
            {
                yield return new ValidationError("Please add condition");
            }

            if (!string.IsNullOrEmpty(ConditionErrors))
            {
                yield return new ValidationError(ConditionErrors);
            }
        }
    }
}
