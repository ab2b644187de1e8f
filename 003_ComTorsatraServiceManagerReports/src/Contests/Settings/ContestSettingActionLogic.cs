/*
 * Drives the contest setting editor from opening to saving. Create, Edit and Clone all go through
 * Open, which builds a ContestSettingBean from session data, access rules and repository configs.
 * Open then builds the editor view model on that bean, shows the window and only then loads the
 * setting. The bean field is the state shared with CreateViewModel, CreateRulesViewModel and Save,
 * so it must be built before they run. The editor saves through the bean's Save delegate, which
 * points at Save here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Currencies;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Parameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.PaytableTemplates;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedMultiSelectorControl;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// Opens the contest setting editor to create a setting, or to edit or clone a stored one:
    /// fills its bean from the session data, the access rules and the paytable templates, loads the
    /// setting, and saves it through ContestSettingRepository. The editor offers the contest types
    /// that have a parameters editor in this build.
    /// </summary>
    internal class ContestSettingActionLogic
    {
        /// <summary>
        /// The server's dictionary of the final prizes' paytable templates.
        /// </summary>
        public const string PAYTABLE_TEMPLATES_DICTIONARY = "DYID_CONTEST_PAYTABLE_TEMPLATES";

        /// <summary>
        /// The server's dictionary of the poker combinations a lottery points table lists.
        /// </summary>
        public const string LOTTERY_POKER_COMBINATIONS_DICTIONARY = "DYID_LOTTERY_POKER_COMBINATIONS";

        private readonly IServer server;
        private readonly ILinksManager linksManager;
        private readonly ContestSettingRepository repository;
        private readonly SessionContext context;
        /// <summary>
        /// Replaced by each Open. Save and CreateRulesViewModel read this field, not a copy, so
        /// they always work on the bean of the latest Open.
        /// </summary>
        private ContestSettingBean bean;

        public ContestSettingActionLogic(IServer server, ILinksManager linksManager)
        {
            this.server = server;
            this.linksManager = linksManager;
            repository = new ContestSettingRepository(server);
            // Session data, wallets and the docs page address all come through this context.
            context = new SessionContext(server);
        }

        public Task Create()
        {
            // Without an id or a preset type; Load then starts from a new ContestSetting instead
            // of asking the server.
            return Open(OperationType.Create, null, null);
        }

        /// <summary>
        /// Opens the stored setting for editing as a setting of the given type. The schedule type
        /// is taken from the stored setting.
        /// </summary>
        public Task Edit(BLBaseGUID settingId, ContestType contestType, ContestSchedulePeriod scheduleType)
        {
            return Open(OperationType.Edit, settingId, contestType);
        }

        /// <summary>
        /// Opens a copy of the stored setting, saved as a new setting.
        /// </summary>
        public Task Clone(BLBaseGUID settingId)
        {
            // No preset type is passed; Load fetches the stored setting and strips its id and
            // contest data.
            return Open(OperationType.Clone, settingId, null);
        }

        /// <summary>
        /// Shows the editor; the window opens before the setting is loaded and shows the loading state.
        /// </summary>
        protected virtual void Show(ContestSettingsViewModel viewModel)
        {
            // Virtual so a subclass can show the editor another way; the window's Show returns at
            // once, without waiting for it to close.
            new ContestSettingsWindow(viewModel).Show();
        }

        private async Task Open(OperationType operationType, BLBaseGUID settingId, ContestType? contestType)
        {
            try
            {
                // The bean must exist before CreateViewModel, which reads its wallets, default
                // wallet and access rules.
                bean = await CreateBean(operationType, contestType);
                ContestSettingsViewModel viewModel = CreateViewModel(new Messenger());
                viewModel.Init(bean);
                // The templates were read from session dictionaries in CreateBean, so they are
                // reported loaded at once, with success.
                bean.RaiseOnPaytableTemplatesLoaded(true);
                viewModel.Load();
                Show(viewModel);
                // Any exception from here on, with the window already shown, reaches ProcessError
                // while the window stays open.
                await Load(settingId);
                if (bean.ContestSetting == null)
                {
                    // The server gave no setting to edit: the editor closes with a word why.
                    MessageHelper.ShowErrorMessage("The contest setting could not be loaded.");
                    viewModel.CloseCommand.Execute(null);
                }
            }
            catch (Exception e)
            {
                // Errors from building the bean or the view model, or from the load, all end here;
                // nothing is rethrown, so the returned task completes normally.
                MessageHelper.ProcessError(e);
            }
        }

        private async Task Load(BLBaseGUID settingId)
        {
            // A new setting needs no server call and is reported loaded at once.
            if (bean.OperationType == OperationType.Create)
            {
                bean.ContestSetting = new ContestSetting();
                bean.RaiseOnLoad(true);
                return;
            }

            var result = await repository.GetContestSetting(settingId);
            // A copy is stripped only if it was loaded; the value of a failed load is passed on
            // untouched.
            if (result.IsLoaded && bean.OperationType == OperationType.Clone)
            {
                // The copy is a new setting: no id, no contests of its own.
                result.Value.Id = null;
                result.Value.CurrentContest = null;
                result.Value.HasContests = false;
                result.Value.ConvertedTotalPaid = null;
                // The copy's missions are new missions, none of them paused.
                (result.Value.ContestSettingParameters as MissionBasedContestSettingParameters)?.CloneMissions();
            }

            // The value is taken even when the load failed; Open closes the editor when it ends up
            // null.
            bean.ContestSetting = result.Value;
            bean.RaiseOnLoad(result.IsLoaded);
        }

        private async Task<ContestSettingBean> CreateBean(OperationType operationType, ContestType? contestType)
        {
            // Only wallets with the General attribute are used, for the currencies, the default
            // wallet and the currency codes.
            BLSessionData sessionData = context.SessionData;
            IReadOnlyDictionary<BLBaseGUID, BLWalletType> wallets = sessionData.GetWalletTypes(WalletAttributes.General);
            // If the rules fail to load, every rule choice starts empty instead of failing.
            var rules = await new AccessRuleRepository(server).LoadRules(null, null);
            var accessRules = rules.IsLoaded ? rules.Objects : new BLAccessRuleItem[0];
            // The six types grouped here are the same six that CreateViewModel gives an editor.
            // DefaultWalletId is the first general wallet's key, or null when there is none. The
            // same access rules serve tables, tournaments and casino.
            var contestBean = new ContestSettingBean
            {
                OperationType = operationType,
                ContestType = contestType,
                ContestGroups = new Dictionary<string, IReadOnlyDictionary<ContestType, string>>
                {
                    ["Cash drop"] = new Dictionary<ContestType, string>
                    {
                        [ContestType.CashDrop] = "Cash Drop",
                        [ContestType.CashDropV2] = "Cash Drop V2"
                    },
                    ["Lottery"] = new Dictionary<ContestType, string>
                    {
                        [ContestType.Lottery] = "Lottery"
                    },
                    ["Leaderboards"] = new Dictionary<ContestType, string>
                    {
                        [ContestType.Tlt] = "Tournaments Leaderboard Table",
                        [ContestType.Hcl] = "High Combination Leaderboard"
                    },
                    ["Missions"] = new Dictionary<ContestType, string>
                    {
                        [ContestType.MissionBased] = "Mission based"
                    }
                },
                ContestEditorConfig = new ContestEditorConfig(await repository.GetHclGameTypeConfigs(), new TournamentLbpTableConfig(await repository.GetTltFormulaParameters(),
                    new Dictionary<string, BLConditionObject> { [ParameterConsts.TOURNAMENT] = new BLConditionObject(ParameterConsts.TOURNAMENT) }))
                {
                    // The three configs are awaited one after another, in the order written.
                    SclGameTypeConfigs = await repository.GetSclGameTypeConfigs()
                },
                ContestStatusesDictionary = new Dictionary<ContestSettingStatus, string>
                {
                    [ContestSettingStatus.Enabled] = "Enabled",
                    [ContestSettingStatus.Disabled] = "Disabled"
                },
                ShowContestPeriodTypes = new Dictionary<ShowInactiveContestsPeriodType, string>
                {
                    [ShowInactiveContestsPeriodType.Hours] = "hours",
                    [ShowInactiveContestsPeriodType.Days] = "days"
                },
                Languages = sessionData.Languages,
                TablesAccessRules = accessRules,
                ClubGameTypes = sessionData.Constants.ClubGameTypes,
                DefaultWalletId = wallets.Keys.FirstOrDefault(),
                CashTokenWalletCurrencyCodes = wallets.ToDictionary(pair => pair.Key, pair => sessionData.GetWalletCurrencyCode(pair.Key)),
                CurrencyWallets = new Dictionary<string, IReadOnlyList<BLWalletType>> { ["Wallets"] = wallets.Values.ToList() },
                FormatProvider = sessionData.ServerFormatProvider,
                WalletFormatProvider = sessionData.ServerFormatProvider,
                PaytableTemplates = sessionData.Dictionaries.GetDictionary(PAYTABLE_TEMPLATES_DICTIONARY).ToDictionary(item => item.Key, item => item.Value),
                LotteryPokerCombination = sessionData.Dictionaries.GetDictionary(LOTTERY_POKER_COMBINATIONS_DICTIONARY).ToDictionary(item => item.Key, item => item.Value),
                WebDocPageUrl = context.WebDocPageUrl,
                MissionBasedContestBean = new MissionBasedContestBean
                {
                    TablesAccessRules = accessRules,
                    TournamentsAccessRules = accessRules,
                    CasinoAccessRules = accessRules,
                    InstantPrizeBonusSettingsBean = new BonusSettingsBean { BonusSettingsData = new BonusSettingsData(server) },
                    CurrenciesBean = new CurrenciesBean { OperationType = operationType },
                    WebDocPageUrl = context.WebDocPageUrl
                }
            };
            // The delegate is an async void method: calling it starts the save and returns before
            // the server answers.
            contestBean.Save = Save;
            return contestBean;
        }

        private ContestSettingsViewModel CreateViewModel(IMessenger messenger)
        {
            AccessRuleSingleSelectionViewModel playersFilter = CreateRulesViewModel();
            // Only a change of SelectedKey is forwarded, as an AccessRuleChangedMessage carrying
            // the new key.
            playersFilter.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(AccessRuleSingleSelectionViewModel.SelectedKey))
                {
                    messenger.Send(new AccessRuleChangedMessage(playersFilter.SelectedKey));
                }
            };

            var currency = new CurrencySingleSelectViewModel();
            // Every wallet of every group is offered as a currency, formatted with the bean's
            // format provider.
            currency.SetPocketWallets(PocketWalletCategories.Create(bean.CurrencyWallets.Values.SelectMany(wallets => wallets), bean.FormatProvider, false));
            // Every editor shares the one players filter, so a rule picked in one shows in all;
            // each games or tables filter gets its own new rules choice. The leaderboard table
            // editor gets the default wallet's currency code, or null when there is no default
            // wallet or it has no code.
            var parameters = new Dictionary<ContestType, ContestParametersViewModel>
            {
                [ContestType.CashDrop] = new CashDropViewModel(currency, CreateRulesViewModel(), new GamesFilterViewModel(CreateRulesViewModel()), playersFilter, context),
                [ContestType.CashDropV2] = new CashDropV2ViewModel(new CashDropJackpotViewModel(context), new CashDropPrizePoolViewModel(context),
                    new GamesFilterViewModel(CreateRulesViewModel()), playersFilter),
                [ContestType.Lottery] = new LotteryViewModel(new TablesFilterViewModel(CreateRulesViewModel()), playersFilter, context),
                [ContestType.Tlt] = new TournamentsLbpTableViewModel(new GamesFilterViewModel(CreateRulesViewModel()), playersFilter, new ConditionsData(),
                    bean.DefaultWalletId != null && bean.CashTokenWalletCurrencyCodes.TryGetValue(bean.DefaultWalletId, out var defaultCurrency) ? defaultCurrency : null, context),
                [ContestType.Hcl] = new HighCombinationViewModel(new TablesFilterViewModel(CreateRulesViewModel()), playersFilter, messenger, context),
                [ContestType.MissionBased] = new MissionBasedViewModel(playersFilter,
                    new MissionNavigationService(new MissionDetailsViewModelsFactory(server, context.SessionData, context.SessionData.Dictionaries), messenger,
                        context.SessionData, context.SessionData.Dictionaries),
                    messenger, new DialogService(), context.SessionData)
            };

            var faces = new GroupedMultiSelectViewModel<string>();
            // The sites offered are the keys of the session's faces dictionary, under one group.
            faces.Init(new Dictionary<string, IReadOnlyList<string>> { ["Sites"] = context.SessionData.FacesDictionary.Keys.ToList() });
            var finalPrizes = new FinalPrizesViewModel(new ContestPaytableTemplateViewModel(messenger), messenger);
            // The same messenger is handed to all parts, so their messages reach one another
            // within this editor only; each Open makes a new one.
            return new ContestSettingsViewModel(finalPrizes, faces, parameters, context.SessionData.TimeZoneIds.ToList(), messenger);
        }

        /// <summary>
        /// A choice among the bean's access rules, with the empty choice first.
        /// </summary>
        private AccessRuleSingleSelectionViewModel CreateRulesViewModel()
        {
            // Each call makes a new instance, so filters made here do not share a pick; SetData
            // reads the bean, which must be set first.
            var viewModel = new AccessRuleSingleSelectionViewModel(new PlayerAccessRuleNavigationService(server, new BLBaseGUID[0], null))
            {
                AllowNullItem = true
            };
            viewModel.SetData(bean.TablesAccessRules);
            return viewModel;
        }

        /// <summary>
        /// This is async void, so errors are caught here. The server's refusal is shown after the
        /// editor hears it. After a saved cash drop V2 setting, tells of a changed number of drops and
        /// of a start in the past, not at the beginning of its period, with a link from the saved
        /// setting's row to its contests list.
        /// </summary>
        private async void Save()
        {
            try
            {
                var result = await repository.SaveContestSetting(bean.ContestSetting);
                bean.RaiseOnSave(result.IsLoaded);
                // Logic errors are shown whether or not the save went through.
                GUIUtils.ShowLogicErrorMessages(result.LogicErrors);
                if (result.IsLoaded && bean.ContestSetting.ContestType == ContestType.CashDropV2)
                {
                    // Single throws unless the server reports exactly one changed object, and the
                    // cast assumes a ContestSettingsReport; either failure goes to ProcessError
                    // below.
                    var infoShower = new CashDropInfoShower(linksManager, (ContestSettingsReport)result.ChangedObjects.Single());
                    // Both notices can appear after one save, the drops notice first.
                    if (bean.IsPrizeDropNumberChanged)
                    {
                        infoShower.ShowDropNumberChanged();
                    }

                    if (bean.IsStartNotFromPeriodBeginning)
                    {
                        infoShower.ShowStartDateInPast();
                    }
                }
            }
            catch (Exception e)
            {
                // If the repository call throws, RaiseOnSave is never called, so the editor is not
                // told of the save.
                MessageHelper.ProcessError(e);
            }
        }
    }
}
