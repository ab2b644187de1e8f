/*
 * Gathers the general part of a tournament setting's editor into one object: per-language names
 * and descriptions, the game choice, and fixed panels and options that it drives as a group. Each
 * pass (Load, SetDefault, SetTournamentSetting, Init, Save, Validate) walks Panels first and then
 * Options, which also include the options held inside the buy-in and prize panels. The usual order
 * is Load with the bean, then SetData, SetTournamentSetting and Init or SetDefault, and finally
 * Validate and Save. Save writes into the setting object given to SetTournamentSetting. The game
 * list depends on the wallet chosen in the buy-in panel.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.LocalizedText;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Common.NotifyPlayers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.DealMaking;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.GuaranteedPrize;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Knockout;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.MoveBuyIn;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Password;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.PauseOnFinalTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Prize;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Rebuys;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Shootout;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.TimeLimited;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General
{
    /// <summary>
    /// The general part of a tournament setting's editor: the name and description in each language
    /// and the game (as the live tournament editor has them), buy-in, prizes and the options. It hands
    /// loading, defaults, the setting and saving on to each panel, panels first, options after.
    /// </summary>
    internal class TournamentSettingGeneralViewModel : BaseValidateViewModel
    {
        /// <summary>
        /// Kept from Load; the wallet handler reads its games and Init reads its operation type and
        /// password types.
        /// </summary>
        private TournamentSettingsBean bean;
        /// <summary>
        /// Set by SetTournamentSetting; Save writes into this object, so that call must come before
        /// Save.
        /// </summary>
        private BLBaseTournamentSetting tournamentSetting;
        /// <summary>
        /// Made in Load from the default language code and used again in Init to reorder the
        /// languages.
        /// </summary>
        private LocalizedTextComparer comparer;
        private ObservableCollection<LocalizedParametersViewModel> localizedTextViewModels;
        private LocalizedTextViewModel selectedLocalizedTextViewModel;
        private bool gamesIsReadOnly;

        public TournamentSettingGeneralViewModel(
            BuyInViewModel buyInViewModel,
            PrizeViewModel prizeViewModel,
            NotifyPlayersViewModel notifyPlayersViewModel,
            RebuysViewModel rebuysViewModel,
            GuaranteedPrizeViewModel guaranteedPrizeViewModel,
            SingleKnockoutViewModel singleKnockoutViewModel,
            MultipleKnockoutViewModel multipleKnockoutViewModel,
            BountyViewModel bountyViewModel,
            MoveBuyInViewModel moveBuyInViewModel,
            PauseOnFinalTableViewModel pauseOnFinalTableViewModel,
            PasswordViewModel passwordViewModel,
            ShootoutViewModel shootoutViewModel,
            TimeLimitedViewModel timeLimitedViewModel,
            DealMakingViewModel dealMakingViewModel)
        {
            BuyInViewModel = buyInViewModel;
            PrizeViewModel = prizeViewModel;
            NotifyPlayersViewModel = notifyPlayersViewModel;
            RebuysViewModel = rebuysViewModel;
            GuaranteedPrizeViewModel = guaranteedPrizeViewModel;
            SingleKnockoutViewModel = singleKnockoutViewModel;
            MultipleKnockoutViewModel = multipleKnockoutViewModel;
            BountyViewModel = bountyViewModel;
            MoveBuyInViewModel = moveBuyInViewModel;
            PauseOnFinalTableViewModel = pauseOnFinalTableViewModel;
            PasswordViewModel = passwordViewModel;
            ShootoutViewModel = shootoutViewModel;
            TimeLimitedViewModel = timeLimitedViewModel;

            // The buy-in and prize panels receive the options that sit inside them. The deal
            // making option is kept only by the prize panel, so Options reaches it through
            // PrizeViewModel.
            BuyInViewModel.RebuysViewModel = rebuysViewModel;
            BuyInViewModel.MoveBuyInViewModel = moveBuyInViewModel;
            PrizeViewModel.GuaranteedPrizeViewModel = guaranteedPrizeViewModel;
            PrizeViewModel.SingleKnockoutViewModel = singleKnockoutViewModel;
            PrizeViewModel.MultipleKnockoutViewModel = multipleKnockoutViewModel;
            PrizeViewModel.BountyViewModel = bountyViewModel;
            PrizeViewModel.DealMakingViewModel = dealMakingViewModel;

            // The games offered are those of the wallet chosen in the buy-in panel.
            GameSelectionSingleSelectViewModel = new GameTypeSingleSelectViewModel();
            // The handler reads bean when the wallet changes, so Load must have run first. Each
            // change replaces the whole game list with the games that GetGames picks from bean for
            // that wallet.
            BuyInViewModel.CurrencySingleSelectViewModel.SelectedItemChanged += pocketWallet =>
                GameSelectionSingleSelectViewModel.SetGames(LiveTournamentSettingActionLogic.GetGames(bean.Games, pocketWallet));
        }

        public ObservableCollection<LocalizedParametersViewModel> LocalizedTextViewModels
        {
            get => localizedTextViewModels;
            set => SetPropertyValue(ref localizedTextViewModels, value);
        }

        public LocalizedTextViewModel SelectedLocalizedTextViewModel
        {
            get => selectedLocalizedTextViewModel;
            set => SetPropertyValue(ref selectedLocalizedTextViewModel, value);
        }

        public GameTypeSingleSelectViewModel GameSelectionSingleSelectViewModel { get; }

        /// <summary>
        /// The game of a stored setting is not changed.
        /// </summary>
        public bool GamesIsReadOnly
        {
            get => gamesIsReadOnly;
            set => SetPropertyValue(ref gamesIsReadOnly, value);
        }

        public BuyInViewModel BuyInViewModel { get; }

        public PrizeViewModel PrizeViewModel { get; }

        public NotifyPlayersViewModel NotifyPlayersViewModel { get; }

        public RebuysViewModel RebuysViewModel { get; }

        public GuaranteedPrizeViewModel GuaranteedPrizeViewModel { get; }

        public SingleKnockoutViewModel SingleKnockoutViewModel { get; }

        public MultipleKnockoutViewModel MultipleKnockoutViewModel { get; }

        public BountyViewModel BountyViewModel { get; }

        public MoveBuyInViewModel MoveBuyInViewModel { get; }

        public PauseOnFinalTableViewModel PauseOnFinalTableViewModel { get; }

        public PasswordViewModel PasswordViewModel { get; }

        public ShootoutViewModel ShootoutViewModel { get; }

        public TimeLimitedViewModel TimeLimitedViewModel { get; }

        /// <summary>
        /// A new array on each read; its order is the order in which every pass reaches the panels.
        /// </summary>
        private IEnumerable<BaseTournamentSettingViewModel> Panels =>
            new BaseTournamentSettingViewModel[] { BuyInViewModel, PrizeViewModel, NotifyPlayersViewModel };

        /// <summary>
        /// Includes the options held by the buy-in and prize panels, so one pass loads, defaults,
        /// sets, saves and validates all of them.
        /// </summary>
        private IEnumerable<BaseTournamentSettingOptionViewModel> Options =>
            new BaseTournamentSettingOptionViewModel[]
            {
                RebuysViewModel, GuaranteedPrizeViewModel, SingleKnockoutViewModel, MultipleKnockoutViewModel,
                BountyViewModel, MoveBuyInViewModel, PauseOnFinalTableViewModel, PasswordViewModel,
                BuyInViewModel.LateRegistrationViewModel, BuyInViewModel.LateRegistrationProtectionViewModel, BuyInViewModel.AddonViewModel, BuyInViewModel.ReEntryViewModel, BuyInViewModel.MultiEntryViewModel,
                ShootoutViewModel, TimeLimitedViewModel, PrizeViewModel.DealMakingViewModel
            };

        public void Load(TournamentSettingsBean bean)
        {
            this.bean = bean;
            // Read-only comes from the bean and is passed down to the game choice and to every
            // language model made below.
            IsReadOnly = bean.IsGeneralSettingsReadOnly;
            GameSelectionSingleSelectViewModel.IsReadOnly = IsReadOnly;
            comparer = new LocalizedTextComparer(bean.DefaultLanguageCode);
            // Makes one model per bean language, ordered with comparer. Every name change
            // revalidates the names through OnNameChanged.
            LocalizedTextViewModels = new ObservableCollection<LocalizedParametersViewModel>(bean.Languages
                .Select(language => new LocalizedParametersViewModel(language) { NameChanged = OnNameChanged, IsReadOnly = IsReadOnly })
                .OrderBy(model => model, comparer));
            // First throws on an empty sequence, so the bean must carry at least one language.
            SelectedLocalizedTextViewModel = LocalizedTextViewModels.First();
            foreach (var panel in Panels)
            {
                panel.Load(bean);
            }

            foreach (var option in Options)
            {
                option.Load(bean);
            }
        }

        /// <summary>
        /// Resets only the panels and options, panels first; names, game and password fields keep
        /// their values.
        /// </summary>
        public void SetDefault()
        {
            foreach (var panel in Panels)
            {
                panel.SetDefault();
            }

            foreach (var option in Options)
            {
                option.SetDefault();
            }
        }

        /// <summary>
        /// Gives the panels what they offer to choose from.
        /// </summary>
        public void SetData(TournamentSettingData data)
        {
            // A missing payout table list becomes an empty one. Missing jackpots or comp point
            // settings leave those panels with what they already had. Email templates are passed
            // on even when null.
            PrizeViewModel.SetPayoutTables(data.PayoutTables ?? new BLPayoutStructureItem[0]);
            if (data.BountyJackpots != null)
            {
                BountyViewModel.SetJackpots(data.BountyJackpots);
            }

            if (data.CompPointsSettings != null)
            {
                BuyInViewModel.SetCompPointsSettings(data.CompPointsSettings);
                RebuysViewModel.SetCompPointsSettings(data.CompPointsSettings);
            }

            NotifyPlayersViewModel.SetEmailTemplates(data.EmailTemplates);
        }

        public void SetTournamentSetting(BLBaseTournamentSetting setting)
        {
            // Every panel and option also gets the same setting object, which their own saves
            // write into.
            tournamentSetting = setting;
            foreach (var panel in Panels)
            {
                panel.SetTournamentSetting(setting);
            }

            foreach (var option in Options)
            {
                option.SetTournamentSetting(setting);
            }
        }

        /// <summary>
        /// Panels and options are initialised first, because the password lines below read the
        /// option's OptionChecked as Init has just set it.
        /// </summary>
        public void Init(BLBaseTournamentSetting setting)
        {
            foreach (var panel in Panels)
            {
                panel.Init(setting);
            }

            foreach (var option in Options)
            {
                option.Init(setting);
            }

            // The password panel keeps neither the password nor its type; the type's setter also
            // tells the panel whether an empty password is an error.
            PasswordViewModel.SelectedPasswordType = PasswordViewModel.OptionChecked ? setting.PasswordType : bean.PasswordTypes.SingleForAll;
            PasswordViewModel.PasswordModel.Password = PasswordViewModel.OptionChecked ? setting.Password : null;
            // The game is locked when an edit concerns a setting that already has a Guid, or when
            // the whole part is read-only. Any other operation keeps it editable.
            GamesIsReadOnly = (bean.OperationType == OperationType.Edit && setting.Guid != null) || IsReadOnly;
            GameSelectionSingleSelectViewModel.SelectedKey = setting.GameName;
            foreach (var model in LocalizedTextViewModels)
            {
                // A language with no caption or description gets null, so no model keeps the text
                // of a setting shown earlier.
                model.Name = setting.Captions.FirstOrDefault(text => text.LanguageCode.Equals(model.LanguageCode))?.Text;
                model.Text = setting.Descriptions.FirstOrDefault(text => text.LanguageCode.Equals(model.LanguageCode))?.Text;
            }

            // Sorted again with the same comparer now that names and texts are filled in. The
            // collection is replaced, not reordered in place.
            LocalizedTextViewModels = new ObservableCollection<LocalizedParametersViewModel>(LocalizedTextViewModels.OrderBy(model => model, comparer));
            // Picks the first language that has a name. If none has one, the previous selection
            // stays; it is one of the same model objects after reordering.
            SelectedLocalizedTextViewModel = LocalizedTextViewModels.FirstOrDefault(model => !string.IsNullOrEmpty(model.Name)) ?? SelectedLocalizedTextViewModel;
        }

        private void OnNameChanged()
        {
            // Every language's name is checked again on each change, not only the one edited.
            LocalizedParametersViewModel.ValidateNames(LocalizedTextViewModels);
        }

        /// <summary>
        /// Unchecked options reset first and checked ones save after, since resetting one knockout
        /// kind turns knockout off altogether.
        /// </summary>
        public void Save()
        {
            foreach (var panel in Panels)
            {
                panel.Save();
            }

            // OrderBy is stable and false sorts before true. For example, with SingleKnockout
            // unchecked and MultipleKnockout checked, SingleKnockout resets first and
            // MultipleKnockout saves after it, so the reset cannot undo the save.
            foreach (var option in Options.OrderBy(option => option.OptionChecked))
            {
                option.Save();
            }

            // The password fields are written only while the option is checked. The password
            // itself is kept only for the single-password type and is cleared to null for any
            // other type.
            if (PasswordViewModel.OptionChecked)
            {
                tournamentSetting.PasswordType = PasswordViewModel.SelectedPasswordType;
                tournamentSetting.Password = PasswordViewModel.IsSinglePassword ? PasswordViewModel.PasswordModel.Password : null;
            }

            tournamentSetting.GameName = GameSelectionSingleSelectViewModel.SelectedKey;
            foreach (var model in LocalizedTextViewModels)
            {
                // Every language is written, including empty ones, so a cleared name or text is
                // passed on as null or empty.
                tournamentSetting.SetCaption(model.LanguageCode, model.Name);
                tournamentSetting.SetDescription(model.LanguageCode, model.Text);
            }

            // Runs last so the setting's name is taken from the captions just written.
            tournamentSetting.SetNameFromCaptions();
        }

        /// <summary>
        /// Every panel, every checked option and the names must be valid.
        /// </summary>
        public override bool Validate()
        {
            // ToList makes every Validate run before All looks at the results, so all invalid
            // parts show their errors instead of stopping at the first one.
            return Panels.Cast<BaseValidateViewModel>().Concat(Options).Concat(LocalizedTextViewModels)
                .Select(viewModel => viewModel.Validate()).ToList().All(valid => valid);
        }
    }
}
