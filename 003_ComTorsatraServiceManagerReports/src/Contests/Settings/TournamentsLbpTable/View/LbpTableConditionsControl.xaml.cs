/*
 * Code-behind for the LBP-table conditions control. It plugs in a node factory whose condition
 * nodes each carry their own points table, so every condition added in the editor gets a separate
 * empty table to fill in.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.ExtendedConditionsControl;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.LbpTable;
using DevExpress.Data.Filtering.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.View;

/// <summary>
///     Interaction logic for LbpTableConditionsControl.xaml
/// </summary>
internal partial class LbpTableConditionsControl
{
    public LbpTableConditionsControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Passes the control's currencyConverter on to the factory's base class.
    /// </summary>
    protected override INodesFactory CreateExtendedNodesFactory()
    {
        return new LbpTableConditionsControlNodesFactory(currencyConverter);
    }
}

internal class LbpTableConditionsControlNodesFactory : ExtendedConditionsControlNodesFactory
{
    public LbpTableConditionsControlNodesFactory(Common.Conditions.WPF.ConditionTypeConverters.BaseConditionTypeConverter currencyConverter)
        : base(currencyConverter)
    {
    }

    /// <summary>
    /// Each call builds a new empty TltPointsTable, so new nodes never share one table instance.
    /// </summary>
    protected override UIComponents.WPF.BaseViewModel CreateExtendedData()
    {
        return new LbpTableData(new TltPointsTable());
    }
}
