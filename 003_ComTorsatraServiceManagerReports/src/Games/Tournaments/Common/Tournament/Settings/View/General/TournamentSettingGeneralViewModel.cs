using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Common.NotifyPlayers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.GuaranteedPrize;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Knockout;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.MoveBuyIn;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Password;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.PauseOnFinalTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Prize;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Rebuys;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General
{
    /// <summary>
    /// The general part of a tournament setting's editor: buy-in, prizes and the options. It hands
    /// loading, defaults, the setting and saving on to each panel, panels first, options after.
    /// </summary>
    internal class TournamentSettingGeneralViewModel : BaseValidateViewModel
    {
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
            PasswordViewModel passwordViewModel)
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

            BuyInViewModel.RebuysViewModel = rebuysViewModel;
            BuyInViewModel.MoveBuyInViewModel = moveBuyInViewModel;
            PrizeViewModel.GuaranteedPrizeViewModel = guaranteedPrizeViewModel;
            PrizeViewModel.SingleKnockoutViewModel = singleKnockoutViewModel;
            PrizeViewModel.MultipleKnockoutViewModel = multipleKnockoutViewModel;
            PrizeViewModel.BountyViewModel = bountyViewModel;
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

        private IEnumerable<BaseTournamentSettingViewModel> Panels =>
            new BaseTournamentSettingViewModel[] { BuyInViewModel, PrizeViewModel, NotifyPlayersViewModel };

        private IEnumerable<BaseTournamentSettingOptionViewModel> Options =>
            new BaseTournamentSettingOptionViewModel[]
            {
                RebuysViewModel, GuaranteedPrizeViewModel, SingleKnockoutViewModel, MultipleKnockoutViewModel,
                BountyViewModel, MoveBuyInViewModel, PauseOnFinalTableViewModel, PasswordViewModel
            };

        public void Load(TournamentSettingsBean bean)
        {
            IsReadOnly = bean.IsGeneralSettingsReadOnly;
            foreach (var panel in Panels)
            {
                panel.Load(bean);
            }

            foreach (var option in Options)
            {
                option.Load(bean);
            }
        }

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
            foreach (var panel in Panels)
            {
                panel.SetTournamentSetting(setting);
            }

            foreach (var option in Options)
            {
                option.SetTournamentSetting(setting);
            }
        }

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

            foreach (var option in Options.OrderBy(option => option.OptionChecked))
            {
                option.Save();
            }
        }

        /// <summary>
        /// Every panel and every checked option must be valid.
        /// </summary>
        public override bool Validate()
        {
            return Panels.Cast<BaseValidateViewModel>().Concat(Options).Select(viewModel => viewModel.Validate()).ToList().All(valid => valid);
        }
    }
}
