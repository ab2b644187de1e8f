using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.CompPoints.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    /// <summary>
    /// The window of a poker windfall setting: its name, and the game, buy-in, prize and
    /// accessibility sections. Load fills the sections from the bean, the lists and the setting
    /// (in that order, as the sections need); Save writes them back into the setting and hands it to
    /// the saver. In view mode every section is read-only and nothing can be saved.
    /// </summary>
    internal class PokerWindfallSettingsViewModel : AsyncSaveViewModel
    {
        private readonly Func<PokerWindfallSetting, Task<bool>> saver;
        private PokerWindfallSetting windfallSetting;
        private string caption;
        private string name;
        private string statusName;

        public PokerWindfallSettingsViewModel(GameViewModel gameViewModel, BuyInViewModel buyInViewModel, PrizeViewModel prizeViewModel,
            AccessibilityViewModel accessibilityViewModel, Func<PokerWindfallSetting, Task<bool>> saver)
        {
            GameViewModel = gameViewModel;
            BuyInViewModel = buyInViewModel;
            PrizeViewModel = prizeViewModel;
            AccessibilityViewModel = accessibilityViewModel;
            this.saver = saver;
        }

        public GameViewModel GameViewModel { get; }

        public BuyInViewModel BuyInViewModel { get; }

        public PrizeViewModel PrizeViewModel { get; }

        public AccessibilityViewModel AccessibilityViewModel { get; }

        public string Caption
        {
            get => caption;
            private set => SetPropertyValue(ref caption, value);
        }

        public string Name
        {
            get => name;
            set => SetPropertyValue(ref name, value);
        }

        /// <summary>
        /// The name of the setting's status (virgin, active, closed).
        /// </summary>
        public string StatusName
        {
            get => statusName;
            private set => SetPropertyValue(ref statusName, value);
        }

        /// <summary>
        /// The setting the window edits; Save writes into it.
        /// </summary>
        public PokerWindfallSetting Setting => windfallSetting;

        /// <summary>
        /// Fills the window: the sections take the bean, then the lists they pick from, then the
        /// setting (a new one: their defaults). The buy-in goes before the game, as choosing the
        /// wallet lists the games.
        /// </summary>
        public void Load(PokerWindfallSettingsBean bean, OperationType operationType, PokerWindfallSetting setting, string settingStatusName,
            PokerWindfallSettingsData data)
        {
            windfallSetting = setting;
            var viewMode = operationType == OperationType.View;
            var newSetting = operationType == OperationType.New;
            Name = setting.Name;
            StatusName = settingStatusName;
            Caption = newSetting
                ? "New windfall setting"
                : string.Format("{0} windfall setting '{1}' #{2}", viewMode ? "View" : "Edit", setting.Name, setting.Id);

            BuyInViewModel.Init(bean);
            BuyInViewModel.SetCompPointsSettings(data.CompPointsSettings);

            GameViewModel.Init(bean);
            if (viewMode)
            {
                GameViewModel.SetViewMode();
            }

            // A new setting starts with the first kind of tournament; choosing its game may switch it.
            GameViewModel.TournamentType = newSetting
                ? bean.AvailableTournamentTypes.First()
                : bean.Games[setting.GameName].GameMetaType == GameMetaType.ChinesePoker
                    ? TournamentType.Chinese
                    : TournamentType.Poker;
            GameViewModel.InitGameParameters(operationType);
            GameViewModel.SetData(data.LevelsStructures);

            PrizeViewModel.Init(bean);
            PrizeViewModel.OperationType = operationType;
            PrizeViewModel.SetData(data.Jackpots);
            PrizeViewModel.PayoutTablesViewModel.SetData(data.PayoutTables);
            PrizeViewModel.BountyJackpotAdditionalViewModel.Load(bean);
            PrizeViewModel.BountyJackpotAdditionalViewModel.SetJackpots(data.BountyJackpots);
            PrizeViewModel.DealMakingAdditionalViewModel.Load();

            AccessibilityViewModel.Init(bean);
            AccessibilityViewModel.SetAccessRules(data.AccessRules);

            if (newSetting)
            {
                BuyInViewModel.SetDefault();
                GameViewModel.SetDefault();
                PrizeViewModel.SetDefault();
                AccessibilityViewModel.SetDefault();
            }
            else
            {
                BuyInViewModel.SetSettings(setting, operationType);
                GameViewModel.SetSettings(setting, operationType);
                PrizeViewModel.SetSettings(setting);
                AccessibilityViewModel.SetSettings(setting);
            }

            if (viewMode)
            {
                IsReadOnly = true;
                BuyInViewModel.SetViewMode();
                PrizeViewModel.SetViewMode();
                AccessibilityViewModel.SetViewMode();
                SaveEnabled = false;
            }
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(Name) && string.IsNullOrWhiteSpace(Name))
            {
                yield return new ValidationError(Resources.VALUE_CANT_BE_EMPTY);
            }
        }

        /// <summary>
        /// Each section writes its fields into the setting, then the saver stores it; the window
        /// closes when it was stored.
        /// </summary>
        protected override async Task Save()
        {
            windfallSetting.Name = Name.Trim();
            GameViewModel.Save(windfallSetting);
            BuyInViewModel.Save(windfallSetting);
            PrizeViewModel.Save(windfallSetting);
            AccessibilityViewModel.Save(windfallSetting);
            OnSave(await saver(windfallSetting));
        }
    }

    /// <summary>
    /// The lists the windfall setting window picks from, loaded from the server.
    /// </summary>
    internal class PokerWindfallSettingsData
    {
        public Dictionary<TournamentType, IReadOnlyList<PokerLevelsStructureDictionaryItem>> LevelsStructures { get; set; }

        public IReadOnlyList<BLEntityItem> Jackpots { get; set; }

        public IReadOnlyList<BLPayoutStructureItem> PayoutTables { get; set; }

        public IReadOnlyList<BountyJackpotItem> BountyJackpots { get; set; }

        public IReadOnlyList<BLAccessRuleItem> AccessRules { get; set; }

        public BLCompPointsSettings CompPointsSettings { get; set; }
    }
}
