/*
 * Backs the editor for Chinese poker table-group game parameters, adding scoring, royalty, fantasy
 * and point-score settings to the base poker parameters view model. The constructor fills the
 * royalty and fantasy choices and the availability flags from the service's Chinese poker
 * parameters bean, and subscribes to cap change messages. SetDefault, SetSettings and Save each
 * run the base class first, then the game speed view model, then this class's own fields. Changing
 * the fantasy selection turns the speed view model's fantasy timeout on or off. A cap change
 * re-validates the point score, since the two values must divide evenly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.ChinesePoker.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game
{
    internal class PokerChineseTableGroupGameParametersViewModel : PokerTableGroupGameParametersViewModel
    {
        private ObservableCollection<GuidItemViewModel> fantasyTypes;

        private decimal pointScore;

        private bool royalitiesAvailable;
        private ObservableCollection<GuidItemViewModel> royaltyTypes;

        /// <summary>
        /// Scoring type is stored only as this flag: the ScoringType property reads true as
        /// Scoring16 and false as Scoring24.
        /// </summary>
        private bool scoring16Checked;

        private bool scoringAvailable;
        private BLBaseGUID selectedFantasyType;
        private BLBaseGUID selectedRoyaltyType;
        private PokerChineseTableGameSpeedViewModel pokerChineseTableGameSpeedViewModel;
        /// <summary>
        /// Holds the last cap received through a CapChangedMessage. It is zero until the first
        /// message arrives, and zero turns off the cap-multiple check in ValidateProperty.
        /// </summary>
        private decimal cap;

        public PokerChineseTableGroupGameParametersViewModel(IMessenger messenger,
            PokerChineseTableGameSpeedViewModel pokerChineseTableGameSpeedViewModel,
            GameService service) : base(messenger, pokerChineseTableGameSpeedViewModel, service)
        {
            OpenFantasyLandDocLinkCommand = new DelegateCommand(OpenFantasyLandDoc);
            PokerChineseTableGameSpeedViewModel = pokerChineseTableGameSpeedViewModel;
            // Choices and availability flags are read once here, so later changes to the bean do
            // not reach these collections.
            RoyaltyTypes = ComboUtils.GetGuidItemViewModels(ChinesePokerGameParametersBean.RoyaltyTypesDictionary);
            FantasyTypes = ComboUtils.GetGuidItemViewModels(ChinesePokerGameParametersBean.FantasyTypesDictionary);
            ScoringAvailable = ChinesePokerGameParametersBean.ScoringAvailable;
            RoyalitiesAvailable = ChinesePokerGameParametersBean.RoyaltiesAvailable;
            // Cap messages arrive from elsewhere through the shared messenger, with this instance
            // registered as the recipient.
            messenger.Register<CapChangedMessage>(this, OnCapChanged);
        }

        private void OnCapChanged(CapChangedMessage obj)
        {
            cap = obj.Cap;
            // PointScore is re-validated even though it did not change, because its rule depends
            // on cap. For example, a point score of 3 that passed with cap 0 fails once cap
            // becomes 100.
            Validate(nameof(PointScore));
        }

        public PokerChineseTableGameSpeedViewModel
            PokerChineseTableGameSpeedViewModel
        {
            get => pokerChineseTableGameSpeedViewModel;
            set => SetPropertyValue(ref pokerChineseTableGameSpeedViewModel, value);
        }

        /// <summary>
        /// Read from the service on every access rather than cached.
        /// </summary>
        private ChinesePokerGameParametersBean ChinesePokerGameParametersBean => service.ChinesePokerGameParametersBean;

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

        public decimal PointScore
        {
            get => pointScore;
            set => SetPropertyValue(ref pointScore, value);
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
                // The speed view model is updated only when SetPropertyValue returns true, so
                // assigning the same value again does not re-run OnSelectedFantasyTypeChanged.
                if (SetPropertyValue(ref selectedFantasyType, value))
                {
                    OnSelectedFantasyTypeChanged();
                }
            }
        }


        private BLOfcScoringTypes ScoringTypes => ChinesePokerGameParametersBean.ScoringTypes;

        public bool ScoringAvailable
        {
            get => scoringAvailable;
            set => SetPropertyValue(ref scoringAvailable, value);
        }

        public bool RoyalitiesAvailable
        {
            get => royalitiesAvailable;
            set => SetPropertyValue(ref royalitiesAvailable, value);
        }

        /// <summary>
        /// Translates between the bean's scoring GUIDs and the checkbox, so only Scoring16 and
        /// Scoring24 can round-trip through a setting.
        /// </summary>
        private BLBaseGUID ScoringType
        {
            get
            {
                if (!Scoring16Checked)
                {
                    return ScoringTypes.Scoring24;
                }

                return ScoringTypes.Scoring16;
            }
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
                    // Any other GUID, including one that is equal to neither known type, stops the
                    // assignment with an exception.
                    throw new TorsatraException("Unsupported scoring type: " + value);
                }
            }
        }

        private void OnSelectedFantasyTypeChanged()
        {
            // The fantasy timeout can be edited only when some fantasy type other than None is
            // selected.
            PokerChineseTableGameSpeedViewModel.IsEnabledFantasyTimeout =
                !selectedFantasyType.Equals(ChinesePokerGameParametersBean.FantasyTypes.None);
        }

        public override void SetDefault()
        {
            // The base class and the speed view model are reset before the fields below. Fantasy
            // is set last, so any change in timeout enablement it triggers is applied after the
            // speed defaults.
            base.SetDefault();
            PokerChineseTableGameSpeedViewModel.SetDefault();
            Scoring16Checked = true;
            // Russian royalties are the default when royalties are available, and American
            // otherwise.
            SelectedRoyaltyType = RoyalitiesAvailable
                ? ChinesePokerGameParametersBean.RoyaltyTypes.Russian
                : ChinesePokerGameParametersBean.RoyaltyTypes.American;
            SelectedFantasyType = ChinesePokerGameParametersBean.FantasyTypes.None;
        }

        public override void SetSettings(PokerTableGroupSetting pokerTableSetting)
        {
            base.SetSettings(pokerTableSetting);
            PokerChineseTableGameSpeedViewModel.SetSettings(pokerTableSetting);
            // If the stored scoring type is unsupported, the setter throws here after the base and
            // speed settings were already applied, so royalty, fantasy and point score keep their
            // previous values.
            ScoringType = pokerTableSetting.ScoringType;
            SelectedRoyaltyType = pokerTableSetting.RoyaltyType;
            // Assigning the stored fantasy type also updates the speed view model's fantasy
            // timeout enablement when the value differs.
            SelectedFantasyType = pokerTableSetting.FantasyType;
            PointScore = pokerTableSetting.PointScore;
        }


        public override void Save(PokerTableGroupSetting pokerTableSetting)
        {
            base.Save(pokerTableSetting);
            PokerChineseTableGameSpeedViewModel.Save(pokerTableSetting);
            // The checkbox is turned back into a GUID, so the setting always receives either
            // Scoring16 or Scoring24.
            pokerTableSetting.ScoringType = ScoringType;
            pokerTableSetting.RoyaltyType = SelectedRoyaltyType;
            pokerTableSetting.FantasyType = SelectedFantasyType;
            pokerTableSetting.PointScore = PointScore;
        }


        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(PointScore):
                    // The non-positive check comes first, so the modulo below never divides by
                    // zero.
                    if (PointScore <= 0)
                    {
                        yield return new ValidationError("Point score must be greater than 0", false);
                    }
                    else if (cap != 0 && cap % PointScore != 0)
                    {
                        yield return new ValidationError("Cap must be a multiple of Point score", false);
                    }

                    break;
            }
        }

        public override IReadOnlyList<PokerTableAttribute> GetPokerTableAttributes()
        {
            // Returns a new empty list on each call, so this game type contributes no table
            // attributes.
            return new List<PokerTableAttribute>();
        }

        private void OpenFantasyLandDoc()
        {
            // Opens the Chinese poker creation documentation page, resolved against the service's
            // documentation base URL.
            WebDocPages.DOCS_URL_CHINESE_POKER_CREATION.Open(service.WebDocPageUrl);
        }
    }
}
