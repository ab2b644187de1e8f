/*
 * Backs the poker timeouts settings window. It loads one CommonGameConfig through
 * TimeoutsSettingsRepository and turns its nullable TimeSpan and count fields into plain second,
 * minute and count properties plus on/off checkboxes, then writes them back into the same object
 * on save. Feature flags read once in the constructor decide which groups Save writes and which
 * rules ValidateProperty applies; most groups tied to a feature are saved as null while it is off.
 * Zero, TimeSpan.Zero and a null period type mark a switched-off option both when saving and when
 * loading, so a cleared checkbox survives a save and reload. Load must have produced settings
 * before Save runs, because Save writes into that loaded instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Utils;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts
{
    /// <summary>
    /// Loading comes in through the IAsyncLoadViewModel Load method and saving through the Save
    /// override of AsyncSaveViewModel. Errors for each bound property come from the
    /// ValidateProperty override, and the checkbox setters ask for dependent fields to be
    /// revalidated.
    /// </summary>
    internal class PokerTimeoutsSettingsViewModel : AsyncSaveViewModel, IAsyncLoadViewModel
    {
        private readonly MessageTemplateNavigationService messageTemplateNavigationService;
        private readonly TimeoutsSettingsRepository timeoutsSettingsRepository;
        private readonly SessionContext sessionContext;
        private int timeToShowMuckPocketCards;
        private int timeToPostStraddle;
        private int timeToBuyChips;
        private int delayBeforeStartingFirstHand;
        /// <summary>
        /// The decimal delay and animation fields keep fractions of a second, such as 1.5. The int
        /// fields hold whole seconds, minutes or counts, and GetSeconds truncates toward them on
        /// load.
        /// </summary>
        private decimal delayBetweenHands;
        private decimal delayAfterBettingRound;
        private decimal delayAfterBettingRoundWhenAllGoAllIn;
        private int showBbjAnimation;
        private decimal showKoAnimation;
        private decimal showBountyJpAnimation;
        private int showWinnersCombination;
        private int buyInLimitPeriod;
        /// <summary>
        /// Not a stored value: Init derives it from a non-zero stored count, and Save turns it back
        /// into a count of 0 when it is off.
        /// </summary>
        private bool unregisterPlayersChecked;
        private int unregisterLoggedOutPlayersFromSng;
        /// <summary>
        /// Derived in Init from the stored kick time and hand count. Save turns it back into
        /// TimeSpan.Zero and 0 hands when it is off.
        /// </summary>
        private bool kickOutChecked;
        /// <summary>
        /// Derived in Init from a stored boost kick time that is neither zero nor
        /// TimeSpan.MinValue. Save stores TimeSpan.Zero when it is off.
        /// </summary>
        private bool kickOutBoostChecked;
        private int kickInactivePlayersFromTableAfterHands;
        private int kickInactivePlayersFromTableAfterTime;
        private int kickInactivePlayersFromBoostAfterTime;
        private bool rematchHuSng;
        private int timeToAcceptRejectRematch;
        private bool playSameSng;
        private int chineseDelayBetweenRounds;
        private int chineseShowWinnersCombination;
        private bool sendNotification;
        private int periodCount;
        /// <summary>
        /// Selected reminder period, which must be one of the dictionary-backed PeriodTypes. Saving
        /// a null here, with SendNotification off, is what marks reminders as disabled.
        /// </summary>
        private BLBaseGUID periodType;
        private ObservableCollection<GuidItemViewModel> periodTypes;
        /// <summary>
        /// Holds the last successfully loaded config. Init reads from this instance, and Save
        /// mutates the same instance in place and sends it. It stays null until a load succeeds.
        /// </summary>
        private CommonGameConfig settings;
        private int timeoutToShowCanceledTournaments;
        private decimal showBombPotAnimation;

        public PokerTimeoutsSettingsViewModel(
            TimeoutsSettingsRepository timeoutsSettingsRepository,
            MessageTemplateNavigationService messageTemplateNavigationService,
            FeaturesService featuresService,
            SessionContext sessionContext)
        {
            this.timeoutsSettingsRepository = timeoutsSettingsRepository;
            this.messageTemplateNavigationService = messageTemplateNavigationService;
            this.sessionContext = sessionContext;
            // The flags are read once into get-only properties, so features switched on or off
            // later do not affect this instance. They decide which groups Save writes and which
            // rules ValidateProperty applies.
            PokerRingGamesFeatureEnabled = featuresService.HasFeature(FeatureKeys.POKER_RING_GAMES);
            BoostPokerFeatureEnabled = featuresService.HasFeature(FeatureKeys.BOOST_POKER);
            PokerTournamentsFeatureEnabled = featuresService.HasFeature(FeatureKeys.POKER_TOURNAMENTS);
            BadBeatJackpotFeatureEnabled = featuresService.HasFeature(FeatureKeys.BAD_BEAT_JACKPOT);
            ChinesePokerRingGamesFeatureEnabled = featuresService.HasFeature(FeatureKeys.CHINESE_POKER_RING_GAMES);
            TicketEnabled = featuresService.HasFeature(FeatureKeys.TICKETS);
            EmailNotificationEnabled = featuresService.HasFeature(FeatureKeys.EMAIL_NOTIFICATION);
            BountyJackpotFeatureEnabled = featuresService.HasFeature(FeatureKeys.BOUNTY_JACKPOT);
            KnockoutTournamentsFeatureEnabled = featuresService.HasFeature(FeatureKeys.KNOCKOUT_TOURNAMENTS);

            // OpenCommand takes the section as its parameter, and GetPage maps that section to a
            // documentation page.
            OpenCommand = new DelegateCommand<PokerTimeoutsSettingsType>(Open);
            OpenHelpCommand = new DelegateCommand(OpenHelp);
            OpenEmailTemplateCommand = new DelegateCommand(OpenEmailTemplate);
            // Captured once at construction, like the feature flags.
            EditTemplateEnabled = messageTemplateNavigationService.EditEnabled;

            // All three animation sections use the same view model type. Each instance is filled
            // in Init from its own part of settings and saved near the end of Save.
            BustedPlayerAnimationNonKoTournamentsViewModel = new BustedPlayerAnimationKoTournamentsViewModel();
            BustedPlayerAnimationKoTournamentsViewModel = new BustedPlayerAnimationKoTournamentsViewModel();
            BombPotAnimationViewModel = new BustedPlayerAnimationKoTournamentsViewModel();
        }

        public ICommand OpenCommand { get; }
        public ICommand OpenHelpCommand { get; }
        public ICommand OpenEmailTemplateCommand { get; }

        public int TimeoutToShowCanceledTournaments
        {
            get => timeoutToShowCanceledTournaments;
            set => SetPropertyValue(ref timeoutToShowCanceledTournaments, value);
        }

        public int TimeToShowMuckPocketCards
        {
            get => timeToShowMuckPocketCards;
            set => SetPropertyValue(ref timeToShowMuckPocketCards, value);
        }

        public int TimeToPostStraddle { get => timeToPostStraddle; set => SetPropertyValue(ref timeToPostStraddle, value); }
        public int TimeToBuyChips { get => timeToBuyChips; set => SetPropertyValue(ref timeToBuyChips, value); }

        public int DelayBeforeStartingFirstHand
        {
            get => delayBeforeStartingFirstHand;
            set => SetPropertyValue(ref delayBeforeStartingFirstHand, value);
        }

        public decimal DelayBetweenHands { get => delayBetweenHands; set => SetPropertyValue(ref delayBetweenHands, value); }

        public decimal DelayAfterBettingRound
        {
            get => delayAfterBettingRound;
            set => SetPropertyValue(ref delayAfterBettingRound, value);
        }

        public decimal DelayAfterBettingRoundWhenAllGoAllIn
        {
            get => delayAfterBettingRoundWhenAllGoAllIn;
            set => SetPropertyValue(ref delayAfterBettingRoundWhenAllGoAllIn, value);
        }

        public int ShowBbjAnimation { get => showBbjAnimation; set => SetPropertyValue(ref showBbjAnimation, value); }
        public decimal ShowKoAnimation { get => showKoAnimation; set => SetPropertyValue(ref showKoAnimation, value); }

        public decimal ShowBountyJpAnimation
        {
            get => showBountyJpAnimation;
            set => SetPropertyValue(ref showBountyJpAnimation, value);
        }

        public int ShowWinnersCombination { get => showWinnersCombination; set => SetPropertyValue(ref showWinnersCombination, value); }
        public int BuyInLimitPeriod { get => buyInLimitPeriod; set => SetPropertyValue(ref buyInLimitPeriod, value); }

        public bool UnregisterPlayersChecked
        {
            get => unregisterPlayersChecked;
            set
            {
                // The handler runs only when SetPropertyValue reports a change, so setting the
                // same value again does not trigger revalidation. Changes made by Init do trigger
                // it.
                if (SetPropertyValue(ref unregisterPlayersChecked, value))
                {
                    OnUnregisterPlayersChecked();
                }
            }
        }

        /// <summary>
        /// Loaded from settings.BombPotAnimation.Time. Save writes it only when the ring games
        /// feature is on.
        /// </summary>
        public decimal ShowBombPotAnimation
        {
            get => showBombPotAnimation;
            set => SetPropertyValue(ref showBombPotAnimation, value);
        }

        /// <summary>
        /// Revalidates only on unchecking. ValidateProperty rejects a zero unregister count only
        /// while the box is on, so an error shown while it was checked is recomputed without it.
        /// </summary>
        private void OnUnregisterPlayersChecked()
        {
            if (!UnregisterPlayersChecked)
            {
                Validate(nameof(UnregisterLoggedOutPlayersFromSng));
            }
        }

        public int UnregisterLoggedOutPlayersFromSng
        {
            get => unregisterLoggedOutPlayersFromSng;
            set => SetPropertyValue(ref unregisterLoggedOutPlayersFromSng, value);
        }

        public bool KickOutChecked
        {
            get => kickOutChecked;
            set
            {
                if (SetPropertyValue(ref kickOutChecked, value))
                {
                    OnKickOutChecked();
                }
            }
        }

        public bool KickOutBoostChecked
        {
            get => kickOutBoostChecked;
            set
            {
                if (SetPropertyValue(ref kickOutBoostChecked, value))
                {
                    OnKickOutBoostChecked();
                }
            }
        }

        /// <summary>
        /// On unchecking, both table kick fields are revalidated. Their rules in ValidateProperty
        /// need KickOutChecked, so the recheck now yields no error for them.
        /// </summary>
        private void OnKickOutChecked()
        {
            if (!KickOutChecked)
            {
                Validate(nameof(KickInactivePlayersFromTableAfterTime));
                Validate(nameof(KickInactivePlayersFromTableAfterHands));
            }
        }

        /// <summary>
        /// Same pattern for the single boost kick field, whose rule also depends on its checkbox.
        /// </summary>
        private void OnKickOutBoostChecked()
        {
            if (!KickOutBoostChecked)
            {
                Validate(nameof(KickInactivePlayersFromBoostAfterTime));
            }
        }

        public int KickInactivePlayersFromTableAfterHands
        {
            get => kickInactivePlayersFromTableAfterHands;
            set => SetPropertyValue(ref kickInactivePlayersFromTableAfterHands, value);
        }

        public int KickInactivePlayersFromTableAfterTime
        {
            get => kickInactivePlayersFromTableAfterTime;
            set => SetPropertyValue(ref kickInactivePlayersFromTableAfterTime, value);
        }

        public int KickInactivePlayersFromBoostAfterTime
        {
            get => kickInactivePlayersFromBoostAfterTime;
            set => SetPropertyValue(ref kickInactivePlayersFromBoostAfterTime, value);
        }

        public bool RematchHuSng { get => rematchHuSng; set => SetPropertyValue(ref rematchHuSng, value); }

        public int TimeToAcceptRejectRematch
        {
            get => timeToAcceptRejectRematch;
            set => SetPropertyValue(ref timeToAcceptRejectRematch, value);
        }

        public bool PlaySameSng { get => playSameSng; set => SetPropertyValue(ref playSameSng, value); }

        public int ChineseDelayBetweenRounds
        {
            get => chineseDelayBetweenRounds;
            set => SetPropertyValue(ref chineseDelayBetweenRounds, value);
        }

        public int ChineseShowWinnersCombination
        {
            get => chineseShowWinnersCombination;
            set => SetPropertyValue(ref chineseShowWinnersCombination, value);
        }

        public bool PokerRingGamesFeatureEnabled { get; }
        public bool BoostPokerFeatureEnabled { get; }
        public bool PokerTournamentsFeatureEnabled { get; }
        public bool BadBeatJackpotFeatureEnabled { get; }
        public bool ChinesePokerRingGamesFeatureEnabled { get; }
        public bool SendNotification { get => sendNotification; set => SetPropertyValue(ref sendNotification, value); }
        public int PeriodCount { get => periodCount; set => SetPropertyValue(ref periodCount, value); }
        public BLBaseGUID PeriodType { get => periodType; set => SetPropertyValue(ref periodType, value); }
        public ObservableCollection<GuidItemViewModel> PeriodTypes { get => periodTypes; set => SetPropertyValue(ref periodTypes, value); }
        public BustedPlayerAnimationKoTournamentsViewModel BustedPlayerAnimationNonKoTournamentsViewModel { get; }
        public BustedPlayerAnimationKoTournamentsViewModel BustedPlayerAnimationKoTournamentsViewModel { get; }
        public BustedPlayerAnimationKoTournamentsViewModel BombPotAnimationViewModel { get; }
        public bool TicketEnabled { get; }
        public bool EmailNotificationEnabled { get; }
        public bool BountyJackpotFeatureEnabled { get; }
        public bool KnockoutTournamentsFeatureEnabled { get; }

        public bool EditTemplateEnabled { get; }

        /// <summary>
        /// Maps each section of the window to one documentation page. An enum value outside the six
        /// listed throws instead of falling back to a default page.
        /// </summary>
        private static WebDocPage GetPage(PokerTimeoutsSettingsType type)
        {
            switch (type)
            {
                case PokerTimeoutsSettingsType.Timeouts:
                    return WebDocPages.DOCS_URL_OTHER_SETTINGS_POKER_GAMES_TIMEOUTS;
                case PokerTimeoutsSettingsType.Dealing:
                    return WebDocPages.DOCS_URL_OTHER_SETTINGS_POKER_GAMES_CARD_DEALING_DELAYS;
                case PokerTimeoutsSettingsType.AnimationTime:
                    return WebDocPages.DOCS_URL_OTHER_SETTINGS_POKER_GAMES_CARD_ANIMATION_TIME;
                case PokerTimeoutsSettingsType.BuyinObligation:
                    return WebDocPages.DOCS_URL_OTHER_SETTINGS_POKER_GAMES_BUYIN_OBLIGATION;
                case PokerTimeoutsSettingsType.InactivitySettings:
                    return WebDocPages.DOCS_URL_OTHER_SETTINGS_POKER_GAMES_INACTIVITY_SETTINGS;
                case PokerTimeoutsSettingsType.Rematch:
                    return WebDocPages.DOCS_URL_OTHER_SETTINGS_POKER_GAMES_REMATCH;
                default:
                    throw new ArgumentOutOfRangeException($"Unsupported settings type: {type}");
            }
        }

        private void Open(PokerTimeoutsSettingsType type)
        {
            var page = GetPage(type);
            // The page is resolved against the session's WebDocPageUrl rather than a fixed
            // address.
            page.Open(sessionContext.WebDocPageUrl);
        }

        private void OpenHelp()
        {
            // The help button opens the page for the whole poker games group rather than for one
            // section.
            WebDocPages.DOCS_URL_OTHER_SETTINGS_POKER_GAMES.Open(sessionContext.WebDocPageUrl);
        }

        /// <summary>
        /// Reads the template from the loaded settings, and does nothing until Load has set
        /// settings with a reminder config.
        /// </summary>
        private void OpenEmailTemplate()
        {
            var config = settings?.TicketExpirationReminderConfig;
            if (config == null)
            {
                return;
            }

            var templateId = config.Template.Id;
            messageTemplateNavigationService.Open(templateId);
        }

        /// <summary>
        /// When the load fails, settings keeps its previous value, and Init then runs on it if
        /// there is one.
        /// </summary>
        public async Task Load()
        {
            // IsLoading is set around the repository call and Init, so the view can show the
            // loading state while properties are being filled.
            IsLoading = true;

            var resultSettings = await timeoutsSettingsRepository.GetPokerTimeoutSettings();
            if (resultSettings.IsLoaded)
            {
                settings = resultSettings.Value;
            }

            // On a first load that fails, settings is still null, so Init is skipped and every
            // property keeps its default of zero or false.
            if (settings != null)
            {
                Init();
            }

            IsLoading = false;
        }

        /// <summary>
        /// A null span counts as zero. The cast drops the fraction, so 2.9 seconds loads as 2.
        /// </summary>
        private static int GetSeconds(TimeSpan? timeSpan)
        {
            return (int)(timeSpan ?? default).TotalSeconds;
        }

        /// <summary>
        /// Keeps the fraction: 2.5 seconds loads as 2.5m, and null loads as 0.
        /// </summary>
        private static decimal GetDecimalSeconds(TimeSpan? timeSpan)
        {
            return (decimal)(timeSpan ?? default).TotalSeconds;
        }

        /// <summary>
        /// Null counts as zero minutes. The ToTotalMinutes extension does the conversion itself.
        /// </summary>
        private static int GetMinutes(TimeSpan? timeSpan)
        {
            return (timeSpan ?? default).ToTotalMinutes();
        }

        /// <summary>
        /// Copies every part of settings into the bound properties. Each property set goes through
        /// SetPropertyValue, so the checkbox handlers fire just as they would on a user's change.
        /// It runs only after Load has left settings non-null.
        /// </summary>
        private void Init()
        {
            TimeToBuyChips = GetSeconds(settings.TimeToBuyChips);
            TimeToPostStraddle = GetSeconds(settings.TimeToPostStraddle);
            TimeToShowMuckPocketCards = GetSeconds(settings.TimeToShowMuckPocketCards);
            TimeoutToShowCanceledTournaments = GetSeconds(settings.TimeoutToShowCanceledTournaments);
            DelayBeforeStartingFirstHand = GetSeconds(settings.DelayBeforeStartingFirstHand);
            DelayBetweenHands = GetDecimalSeconds(settings.DelayBetweenHands);
            DelayAfterBettingRound = GetDecimalSeconds(settings.DelayAfterBettingRound);
            DelayAfterBettingRoundWhenAllGoAllIn = GetDecimalSeconds(settings.DelayAfterBettingRoundWhenAllGoAllIn);
            ShowWinnersCombination = GetSeconds(settings.ShowWinnersCombination);
            ShowBbjAnimation = GetSeconds(settings.ShowBbjAnimation);
            ShowKoAnimation = GetDecimalSeconds(settings.ShowKoAnimation);
            ShowBountyJpAnimation = GetDecimalSeconds(settings.ShowBountyJpAnimation);
            BuyInLimitPeriod = GetMinutes(settings.BuyInLimitPeriod);
            // Reads settings.BombPotAnimation without a null check, so the loaded config must
            // carry that object. BombPotAnimationViewModel.Init below receives the same object.
            ShowBombPotAnimation = GetDecimalSeconds(settings.BombPotAnimation.Time);

            // A missing kick time becomes TimeSpan.Zero here, not TimeSpan.MinValue, and a missing
            // hand count becomes 0.
            var kickInactivePlayersFromTableAfterTimeValue = settings.KickInactivePlayersFromTableAfterTime ?? default;
            var kickInactivePlayersFromTableAfterHandsValue = settings.KickInactivePlayersFromTableAfterHands ?? 0;
            // The table kick box is on only when the time is not TimeSpan.MinValue and the hand
            // count is non-zero. For example, 3 stored hands with a stored time turns it on and
            // copies both values. A count of 0 turns it off and zeroes both fields, whatever the
            // time.
            if (!(kickInactivePlayersFromTableAfterTimeValue == TimeSpan.MinValue || kickInactivePlayersFromTableAfterHandsValue == 0))
            {
                // The checkbox is set before its values. Turning it off from on runs
                // OnKickOutChecked, which revalidates the two fields while the box already reads
                // as off.
                KickOutChecked = true;
                KickInactivePlayersFromTableAfterTime = GetMinutes(kickInactivePlayersFromTableAfterTimeValue);
                KickInactivePlayersFromTableAfterHands = kickInactivePlayersFromTableAfterHandsValue;
            }
            else
            {
                KickOutChecked = false;
                KickInactivePlayersFromTableAfterTime = 0;
                KickInactivePlayersFromTableAfterHands = 0;
            }

            // The boost box needs a stored time that is neither TimeSpan.MinValue nor zero, and a
            // null value fails the pattern match. The minutes come from a truncating cast, so 90
            // seconds loads as 1.
            if (settings.KickInactivePlayersFromBoostAfterTime is TimeSpan boostKickValue &&
                boostKickValue != TimeSpan.MinValue &&
                boostKickValue != TimeSpan.Zero)
            {
                KickOutBoostChecked = true;
                KickInactivePlayersFromBoostAfterTime = (int)boostKickValue.TotalMinutes;
            }
            else
            {
                KickOutBoostChecked = false;
                KickInactivePlayersFromBoostAfterTime = 0;
            }

            // Any non-zero stored count turns the unregister box on. Null and 0 both mean off,
            // which matches the 0 Save writes when the box is cleared.
            var unregisterLoggedOutPlayersFromSngValue = settings.UnregisterLoggedOutPlayersFromSng ?? 0;
            if (unregisterLoggedOutPlayersFromSngValue != 0)
            {
                UnregisterPlayersChecked = true;
                UnregisterLoggedOutPlayersFromSng = unregisterLoggedOutPlayersFromSngValue;
            }
            else
            {
                UnregisterPlayersChecked = false;
                UnregisterLoggedOutPlayersFromSng = 0;
            }

            // Null flags load as false and a null rematch time loads as 0. ValidateProperty
            // rejects that 0 only while RematchHuSng is on.
            RematchHuSng = settings.RematchHuSng ?? false;
            TimeToAcceptRejectRematch = settings.TimeToAcceptRejectRematch ?? 0;
            PlaySameSng = settings.PlaySameSng ?? false;

            // The stored property is named ChineseShowWinnerCombination while the view model
            // property adds an s. Save uses the same pair.
            ChineseDelayBetweenRounds = GetSeconds(settings.ChineseDelayBetweenRounds);
            ChineseShowWinnersCombination = GetSeconds(settings.ChineseShowWinnerCombination);

            // Each nested view model gets its own part of settings. The bomb pot one receives the
            // object whose Time was already read into ShowBombPotAnimation above.
            BustedPlayerAnimationKoTournamentsViewModel.Init(settings.BustedPlayerAnimationKoTournaments);
            BustedPlayerAnimationNonKoTournamentsViewModel.Init(settings.BustedPlayerAnimationNonKoTournaments);
            BombPotAnimationViewModel.Init(settings.BombPotAnimation);

            // The period choices are rebuilt from the session dictionaries on every Init, whether
            // or not the reminder features are on.
            var periodDictionary = sessionContext.Dictionaries.GetDictionary("DYID_TICKET_EXPIRATION_REMINDER_PERIOD");
            PeriodTypes = ComboUtils.GetGuidItemViewModels(periodDictionary);
            if (EmailNotificationEnabled && TicketEnabled)
            {
                var config = settings.TicketExpirationReminderConfig;
                if (config == null)
                {
                    // Returning here leaves the reminder fields at their defaults when the ticket
                    // reminder config is null.
                    return;
                }

                var periodType = config.PeriodType;
                // A stored period type means reminders are on, so the type and its count are shown
                // as stored. Without one, the fields get 1 and the Daily period as starting values
                // for when the user turns reminders on; SendNotification is not set in that
                // branch.
                if (periodType != null)
                {
                    SendNotification = true;
                    PeriodType = periodType;
                    PeriodCount = config.Period;
                }
                else
                {
                    PeriodCount = 1;
                    PeriodType = sessionContext.Constants.DatePeriodIds.Daily;
                }
            }
        }

        /// <summary>
        /// Writes the properties into the same settings instance Init read from. Any part of the
        /// config this method does not set keeps its loaded value when sent. It dereferences
        /// settings, so a successful Load must come first.
        /// </summary>
        protected override async Task Save()
        {
            if (PokerRingGamesFeatureEnabled)
            {
                // The int properties are whole seconds here; BuyInLimitPeriod below is in minutes,
                // matching how Init read it.
                settings.TimeToBuyChips = TimeSpan.FromSeconds(TimeToBuyChips);
                settings.TimeToPostStraddle = TimeSpan.FromSeconds(TimeToPostStraddle);
                settings.TimeToShowMuckPocketCards = TimeSpan.FromSeconds(TimeToShowMuckPocketCards);
                settings.DelayBeforeStartingFirstHand = TimeSpan.FromSeconds(DelayBeforeStartingFirstHand);
                settings.BuyInLimitPeriod = TimeSpan.FromMinutes(BuyInLimitPeriod);
                // The BombPotAnimationViewModel.Save call below writes over this with the time of
                // the bomb pot animation's box, the one box the window shows for it.
                settings.BombPotAnimation.Time = TimeSpan.FromSeconds((double)ShowBombPotAnimation);
                // A cleared box saves TimeSpan.Zero and 0 hands. Init reads that back as off
                // because the hand count is 0.
                settings.KickInactivePlayersFromTableAfterTime = KickOutChecked ? TimeSpan.FromMinutes(KickInactivePlayersFromTableAfterTime) : TimeSpan.Zero;
                settings.KickInactivePlayersFromTableAfterHands = KickOutChecked ? KickInactivePlayersFromTableAfterHands : 0;
            }
            else
            {
                // With ring games off, the ring-only values are sent as null. ShowBombPotAnimation
                // is not written in this branch.
                settings.TimeToBuyChips = null;
                settings.TimeToPostStraddle = null;
                settings.TimeToShowMuckPocketCards = null;
                settings.DelayBeforeStartingFirstHand = null;
                settings.BuyInLimitPeriod = null;
                settings.KickInactivePlayersFromTableAfterTime = null;
                settings.KickInactivePlayersFromTableAfterHands = null;
            }

            if (BoostPokerFeatureEnabled)
            {
                // A cleared box saves TimeSpan.Zero, which Init treats as off, so an unchecked box
                // loads back unchecked.
                settings.KickInactivePlayersFromBoostAfterTime =
                    KickOutBoostChecked
                        ? TimeSpan.FromMinutes(KickInactivePlayersFromBoostAfterTime)
                        : TimeSpan.Zero;
            }
            else
            {
                settings.KickInactivePlayersFromBoostAfterTime = null;
            }

            if (PokerTournamentsFeatureEnabled)
            {
                // An unchecked box stores 0, which Init reads back as off whatever count was
                // typed.
                settings.UnregisterLoggedOutPlayersFromSng = UnregisterPlayersChecked ? UnregisterLoggedOutPlayersFromSng : 0;
                settings.RematchHuSng = RematchHuSng;
                settings.TimeToAcceptRejectRematch = TimeToAcceptRejectRematch;
                settings.PlaySameSng = PlaySameSng;
                settings.TimeoutToShowCanceledTournaments = TimeSpan.FromSeconds(TimeoutToShowCanceledTournaments);
            }
            else
            {
                settings.UnregisterLoggedOutPlayersFromSng = null;
                settings.RematchHuSng = null;
                settings.TimeToAcceptRejectRematch = null;
                settings.PlaySameSng = null;
                settings.TimeoutToShowCanceledTournaments = null;
            }

            if (BadBeatJackpotFeatureEnabled)
            {
                settings.ShowBbjAnimation = TimeSpan.FromSeconds(ShowBbjAnimation);
            }
            else
            {
                settings.ShowBbjAnimation = null;
            }

            if (KnockoutTournamentsFeatureEnabled)
            {
                // The decimal goes through double because TimeSpan.FromSeconds takes a double, so
                // 2.5m is sent as 2.5 seconds.
                settings.ShowKoAnimation = TimeSpan.FromSeconds((double)ShowKoAnimation);
            }
            else
            {
                settings.ShowKoAnimation = null;
            }

            if (BountyJackpotFeatureEnabled)
            {
                settings.ShowBountyJpAnimation = TimeSpan.FromSeconds((double)ShowBountyJpAnimation);
            }
            else
            {
                settings.ShowBountyJpAnimation = null;
            }

            // These four are written whatever features are enabled. The last switch in
            // ValidateProperty checks them without a feature condition as well.
            settings.DelayBetweenHands = TimeSpan.FromSeconds((double)DelayBetweenHands);
            settings.DelayAfterBettingRound = TimeSpan.FromSeconds((double)DelayAfterBettingRound);
            settings.DelayAfterBettingRoundWhenAllGoAllIn =
                TimeSpan.FromSeconds((double)DelayAfterBettingRoundWhenAllGoAllIn);
            settings.ShowWinnersCombination = TimeSpan.FromSeconds(ShowWinnersCombination);

            if (ChinesePokerRingGamesFeatureEnabled)
            {
                settings.ChineseDelayBetweenRounds = TimeSpan.FromSeconds(ChineseDelayBetweenRounds);
                settings.ChineseShowWinnerCombination = TimeSpan.FromSeconds(ChineseShowWinnersCombination);
            }
            else
            {
                settings.ChineseDelayBetweenRounds = null;
                settings.ChineseShowWinnerCombination = null;
            }

            // The reminder is touched only when both the email and ticket features are on and the
            // loaded config has a reminder object. Otherwise it is sent as loaded.
            if (EmailNotificationEnabled && TicketEnabled && settings.TicketExpirationReminderConfig != null)
            {
                if (SendNotification)
                {
                    // Runs only when a reminder config is present. Init returns early without
                    // one.
                    settings.TicketExpirationReminderConfig.Period = PeriodCount;
                    settings.TicketExpirationReminderConfig.PeriodType = PeriodType;
                }
                else
                {
                    // Turning reminders off stores period 0 and no type. Init reads a null type as
                    // reminders off.
                    settings.TicketExpirationReminderConfig.Period = 0;
                    settings.TicketExpirationReminderConfig.PeriodType = null;
                }
            }

            // The nested saves run after all the direct writes and before the repository call, so
            // what they change goes out in the same request.
            BustedPlayerAnimationNonKoTournamentsViewModel.Save();
            BustedPlayerAnimationKoTournamentsViewModel.Save();
            BombPotAnimationViewModel.Save();
            // The repository receives the mutated settings object. OnSave gets only whether that
            // call reported success through IsLoaded.
            var saveResult = await timeoutsSettingsRepository.SetPokerTimeoutSettings(settings);
            OnSave(saveResult.IsLoaded);
        }

        /// <summary>
        /// Yields the errors for one property name and nothing for names it does not list. Each
        /// rule sits inside the block of its feature, so a disabled group never reports errors.
        /// Every rule rejects an exact zero with the same VALUE_MUST_BE_POSITIVE message.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (PokerRingGamesFeatureEnabled)
            {
                switch (propertyName)
                {
                    // These ring game values have no checkbox, so zero is always an error while
                    // the feature is on.
                    case nameof(TimeToBuyChips):
                        if (TimeToBuyChips == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                    case nameof(TimeToPostStraddle):
                        if (TimeToPostStraddle == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                    case nameof(TimeToShowMuckPocketCards):
                        if (TimeToShowMuckPocketCards == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                    case nameof(DelayBeforeStartingFirstHand):
                        if (DelayBeforeStartingFirstHand == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                    case nameof(BuyInLimitPeriod):
                        if (BuyInLimitPeriod == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                    case nameof(KickInactivePlayersFromTableAfterTime):
                        // The kick values are required only while the table kick box is on. This
                        // is why OnKickOutChecked revalidates them when the box is cleared.
                        if (KickOutChecked && KickInactivePlayersFromTableAfterTime == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                    case nameof(KickInactivePlayersFromTableAfterHands):
                        if (KickOutChecked && KickInactivePlayersFromTableAfterHands == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                }
            }

            // The Chinese poker timings are validated only when that feature is on, matching Save,
            // which sends them as null otherwise.
            if (ChinesePokerRingGamesFeatureEnabled)
            {
                switch (propertyName)
                {
                    case nameof(ChineseDelayBetweenRounds):
                        if (ChineseDelayBetweenRounds == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                    case nameof(ChineseShowWinnersCombination):
                        if (ChineseShowWinnersCombination == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                }
            }

            // Each animation time is checked only under its own feature, the same feature that
            // decides in Save whether the value is sent or nulled.
            if (BadBeatJackpotFeatureEnabled && propertyName == nameof(ShowBbjAnimation))
            {
                if (ShowBbjAnimation == 0)
                {
                    yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                }
            }

            if (KnockoutTournamentsFeatureEnabled && propertyName == nameof(ShowKoAnimation))
            {
                // The decimal fields compare with decimal.Zero, so a fractional value such as 0.5
                // passes.
                if (ShowKoAnimation == decimal.Zero)
                {
                    yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                }
            }

            if (BountyJackpotFeatureEnabled && propertyName == nameof(ShowBountyJpAnimation))
            {
                if (ShowBountyJpAnimation == decimal.Zero)
                {
                    yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                }
            }

            if (PokerTournamentsFeatureEnabled)
            {
                switch (propertyName)
                {
                    case nameof(UnregisterLoggedOutPlayersFromSng):
                        // The unregister count is required only while its checkbox is on.
                        // OnUnregisterPlayersChecked revalidates it on unchecking.
                        if (UnregisterPlayersChecked && UnregisterLoggedOutPlayersFromSng == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                    case nameof(TimeToAcceptRejectRematch):
                        // The rematch time is required only while RematchHuSng is on, mirroring
                        // the 0 that Init loads when no time is stored.
                        if (RematchHuSng && TimeToAcceptRejectRematch == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                    // The canceled-tournament timeout has no checkbox, so zero is rejected
                    // whenever tournaments are enabled.
                    case nameof(TimeoutToShowCanceledTournaments):
                        if (TimeoutToShowCanceledTournaments == 0)
                        {
                            yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                        }

                        break;
                }
            }

            // The boost kick time is required only while its box is on, and OnKickOutBoostChecked
            // revalidates it on unchecking.
            if (BoostPokerFeatureEnabled && propertyName == nameof(KickInactivePlayersFromBoostAfterTime))
            {
                if (KickOutBoostChecked && KickInactivePlayersFromBoostAfterTime == 0)
                {
                    yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                }
            }

            // These four timings apply to every poker game and are always sent by Save, so they
            // are checked with no feature condition.
            switch (propertyName)
            {
                case nameof(DelayBetweenHands):
                    if (DelayBetweenHands == decimal.Zero)
                    {
                        yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                    }

                    break;
                case nameof(DelayAfterBettingRound):
                    if (DelayAfterBettingRound == decimal.Zero)
                    {
                        yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                    }

                    break;
                case nameof(DelayAfterBettingRoundWhenAllGoAllIn):
                    if (DelayAfterBettingRoundWhenAllGoAllIn == decimal.Zero)
                    {
                        yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                    }

                    break;
                case nameof(ShowWinnersCombination):
                    if (ShowWinnersCombination == 0)
                    {
                        yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                    }

                    break;
            }
        }
    }
}
