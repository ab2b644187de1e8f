/*
 * Adds the Chinese poker game fields to the shared Windfall game parameters: scoring, royalty type
 * and fantasy type, together with a documentation link. Each override first calls the base
 * implementation and then handles its own fields, and every dictionary it reads comes from the
 * bean stored by the base Init. The same game speed object is passed to the base class and kept
 * here under its Chinese type, so the base and this class work on one instance. Choosing a fantasy
 * type switches the fantasy timeout on that game speed object on or off.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common.View.General.Game;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure.View;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels
{
    /// <summary>
    /// Windfall Game Parameters section view-model.
    /// </summary>
    internal class WindfallChinesePokerGameParametersViewModel : WindfallGameParametersViewModel
    {
        private ObservableCollection<GuidItemViewModel> fantasyTypes;
        private bool royalitiesAvailable;
        private ObservableCollection<GuidItemViewModel> royaltyTypes;
        private bool scoring16Checked;
        private bool scoringAvailable;
        private BLBaseGUID selectedFantasyType;
        private BLBaseGUID selectedRoyaltyType;

        /// <summary>
        /// Refers to the same object the base class keeps as its game speed view-model, because the
        /// constructor passes one argument to both.
        /// </summary>
        private WindafallGameSpeedChineseViewModel windfallGameSpeedChineseViewModel;

        public WindfallChinesePokerGameParametersViewModel(
            PokerLevelsStructureSingleSelectionViewModel levelsStructureItemsViewModel,
            WindafallGameSpeedChineseViewModel gameSpeedViewModel)
            : base(levelsStructureItemsViewModel, gameSpeedViewModel)
        {
            OpenFantasyLandDocLinkCommand = new DelegateCommand(OpenFantasyLandDoc);
            // Set after the base constructor, and before any fantasy type is selected, so the
            // fantasy change handler has a game speed view-model to update.
            WindafallGameSpeedChineseViewModel = gameSpeedViewModel;
        }

        public WindafallGameSpeedChineseViewModel WindafallGameSpeedChineseViewModel
        {
            get => windfallGameSpeedChineseViewModel;
            set => SetPropertyValue(ref windfallGameSpeedChineseViewModel, value);
        }

        /// <summary>
        /// Reads through the base bean field, which stays null until Init; any helper using it
        /// before Init would fail.
        /// </summary>
        private ChinesePokerGameParametersBean ChinesePokerGameParametersBean => bean.ChinesePokerGameParametersBean;

        public ICommand OpenFantasyLandDocLinkCommand { get; }

        public bool Scoring16Checked
        {
            get => scoring16Checked;
            set => SetPropertyValue(ref scoring16Checked, value);
        }

        public ObservableCollection<GuidItemViewModel> RoyaltyTypes
        {
            get => royaltyTypes;
            set => SetPropertyValue(ref royaltyTypes, value);
        }

        public BLBaseGUID SelectedRoyaltyType
        {
            get => selectedRoyaltyType;
            set => SetPropertyValue(ref selectedRoyaltyType, value);
        }

        public ObservableCollection<GuidItemViewModel> FantasyTypes
        {
            get => fantasyTypes;
            set => SetPropertyValue(ref fantasyTypes, value);
        }

        public BLBaseGUID SelectedFantasyType
        {
            get => selectedFantasyType;
            set
            {
                // The change handler runs only when SetPropertyValue returns true, so setting the
                // same fantasy type again leaves the fantasy timeout flag unchanged.
                if (SetPropertyValue(ref selectedFantasyType, value))
                {
                    OnSelectedFantasyTypeChanged();
                }
            }
        }

        private BLOfcScoringTypes ScoringTypes => ChinesePokerGameParametersBean.ScoringTypes;

        /// <summary>
        /// Scoring is available.
        /// </summary>
        public bool ScoringAvailable
        {
            get => scoringAvailable;
            set => SetPropertyValue(ref scoringAvailable, value);
        }

        /// <summary>
        /// Royalties are available.
        /// </summary>
        public bool RoyalitiesAvailable
        {
            get => royalitiesAvailable;
            set => SetPropertyValue(ref royalitiesAvailable, value);
        }

        private BLBaseGUID ScoringType
        {
            // Maps the checkbox onto the two scoring GUIDs: checked gives Scoring16 and unchecked
            // gives Scoring24. The setter performs the reverse mapping and throws for any other
            // GUID.
            get => !Scoring16Checked ? ScoringTypes.Scoring24 : ScoringTypes.Scoring16;
            set
            {
                if (value.Equals(ScoringTypes.Scoring16))
                {
                    Scoring16Checked = true;
                }
                else if (value.Equals(ScoringTypes.Scoring24))
                {
                    Scoring16Checked = false;
                }
                else
                {
                    throw new TorsatraException($"Unsupported scoring type: {value}");
                }
            }
        }

        private void OnSelectedFantasyTypeChanged()
        {
            // The fantasy timeout is enabled for every fantasy type except None.
            WindafallGameSpeedChineseViewModel.IsEnabledFantasyTimeout =
                !selectedFantasyType.Equals(ChinesePokerGameParametersBean.FantasyTypes.None);
        }

        /// <inheritdoc />
        public override void Init(PokerWindfallSettingsBean bean)
        {
            // The base call must come first because it stores the bean that
            // ChinesePokerGameParametersBean reads in the following lines.
            base.Init(bean);
            RoyaltyTypes = ComboUtils.GetGuidItemViewModels(ChinesePokerGameParametersBean.RoyaltyTypesDictionary);
            FantasyTypes = ComboUtils.GetGuidItemViewModels(ChinesePokerGameParametersBean.FantasyTypesDictionary);
            ScoringAvailable = ChinesePokerGameParametersBean.ScoringAvailable;
            RoyalitiesAvailable = ChinesePokerGameParametersBean.RoyaltiesAvailable;
        }

        /// <inheritdoc />
        public override void SetDefault()
        {
            base.SetDefault();

            Scoring16Checked = true;
            // The default royalty type is Russian when royalties are available and American
            // otherwise.
            SelectedRoyaltyType = RoyalitiesAvailable
                ? ChinesePokerGameParametersBean.RoyaltyTypes.Russian
                : ChinesePokerGameParametersBean.RoyaltyTypes.American;
            // Selecting None disables the fantasy timeout through the setter, unless None was
            // already selected, in which case the flag is left as it was.
            SelectedFantasyType = ChinesePokerGameParametersBean.FantasyTypes.None;
        }

        /// <inheritdoc />
        public override void SetSettings(PokerWindfallSetting windfallSetting)
        {
            base.SetSettings(windfallSetting);

            // For this game type, the levels structure selection is stored as the setting's
            // PointsStructureId.
            LevelsStructureSingleSelectionViewModel.SelectedKey = windfallSetting.PointsStructureId;
            // Throws TorsatraException if the stored scoring type is neither Scoring16 nor
            // Scoring24.
            ScoringType = windfallSetting.ScoringType;

            SelectedRoyaltyType = windfallSetting.RoyaltyType;
            SelectedFantasyType = windfallSetting.FantasyType;
        }

        /// <inheritdoc />
        public override void Save(PokerWindfallSetting windfallSetting)
        {
            base.Save(windfallSetting);

            windfallSetting.PointsStructureId = LevelsStructureSingleSelectionViewModel.SelectedKey;
            // Produces one of the two supported scoring GUIDs from the checkbox state, so the
            // value saved here can always be read back by SetSettings.
            windfallSetting.ScoringType = ScoringType;

            windfallSetting.RoyaltyType = SelectedRoyaltyType;
            windfallSetting.FantasyType = SelectedFantasyType;
        }

        private void OpenFantasyLandDoc()
        {
            // The documentation page opens using the URL base held by the bean, so this needs Init
            // to have run.
            WebDocPages.DOCS_URL_CHINESE_POKER_CREATION.Open(bean.WebDocPageUrl);
        }
    }
}
