/*
 * Holds the shared logic for the single and multiple knockout options. Both use a bounty
 * percentage limited to 1–100 and a tooltip that shows the part going to the bounty increase. The
 * constructor turns the option type into IsSingleKnockout. Each subclass compares and saves a
 * different knockout type from bean.KnockoutTypes and sends its own checked message. The
 * subclasses also subscribe to each other's checked messages through the inherited
 * OnOptionCheckedMessage, and the multiple option also subscribes to the shootout message. Load
 * shows either option only when the bean enables knockout.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Knockout
{
    abstract class KnockoutViewModel : BaseTournamentSettingOptionViewModel
    {
        /// <summary>
        /// Both limits are inclusive in validation.
        /// </summary>
        private const int MIN_KNOCKOUT_PERCENT = 1;
        private const int MAX_KNOCKOUT_PERCENT = 100;

        private int knockoutPercent;
        private string knockoutPercentTooltip;

        protected KnockoutViewModel(TounamentSettingOptionType optionType) : base(optionType)
        {
            switch (optionType)
            {
                case TounamentSettingOptionType.SingleKnockout:
                    IsSingleKnockout = true;
                    break;
                case TounamentSettingOptionType.MultipleKnockout:
                    IsSingleKnockout = false;
                    break;
                default:
                    // Any other option type throws, so only the two knockout option types can
                    // build this class.
                    throw new TorsatraException($"Unsupported option type: {optionType}");
            }

            // The command changes only the tooltip; it reads KnockoutPercent but never modifies
            // it.
            ChangeKnockoutPercentCommand = new DelegateCommand(OnChangeKnockoutPercent);
        }

        public DelegateCommand ChangeKnockoutPercentCommand { get; }

        public bool IsSingleKnockout { get; }

        public string KnockoutPercentTooltip
        {
            get { return knockoutPercentTooltip; }
            set { SetPropertyValue(ref knockoutPercentTooltip, value); }
        }

        public int KnockoutPercent
        {
            get { return knockoutPercent; }
            set { SetPropertyValue(ref knockoutPercent, value); }
        }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_TOURNEY_KNOCKOUT_START;

        private void OnChangeKnockoutPercent()
        {
            // For example, 70 gives "30% goes to increase bounty", while 100 or more gives a null
            // tooltip.
            KnockoutPercentTooltip = KnockoutPercent < MAX_KNOCKOUT_PERCENT ? $"{MAX_KNOCKOUT_PERCENT - KnockoutPercent}% goes to increase bounty" : null;
        }

        public override void Load(TournamentSettingsBean bean)
        {
            base.Load(bean);
            // Visibility is set from the bean's EnableKnockout flag after the base load has run.
            Show(bean.EnableKnockout);
        }

        public override void SetDefault()
        {
            OptionChecked = false;
            // The default of 100 is valid and produces no tooltip text.
            KnockoutPercent = MAX_KNOCKOUT_PERCENT;
        }

        protected override void InitCheckedOption(BLBaseTournamentSetting tournamentSetting)
        {
            KnockoutPercent = tournamentSetting.KnockoutPercent;
        }

        protected override void Reset()
        {
            // Both subclasses reset the same way, by disabling knockout on the setting.
            tournamentSetting.DisableKnockout();
        }
        
        protected override IEnumerable<ValidationError> ValidatePropertyCheckedOption(string property)
        {
            if (property == nameof(KnockoutPercent))
            {
                // For example, 0 and 101 fail, while 1 and 100 pass.
                if (KnockoutPercent < MIN_KNOCKOUT_PERCENT || KnockoutPercent > MAX_KNOCKOUT_PERCENT)
                {
                    yield return new ValidationError($"Knockout Percent must be between {MIN_KNOCKOUT_PERCENT} and {MAX_KNOCKOUT_PERCENT}");
                }
            }
        }
    }

    /// <summary>
    /// Sent by the multiple-knockout view model and received by the single-knockout one.
    /// </summary>
    class MultipleKnockoutCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        public MultipleKnockoutCheckedMessage(bool optionChecked) : base(TounamentSettingOptionType.MultipleKnockout, optionChecked)
        {
        }
    }

    class MultipleKnockoutViewModel : KnockoutViewModel
    {
        private readonly IMessenger messenger;

        public MultipleKnockoutViewModel(IMessenger messenger) : base(TounamentSettingOptionType.MultipleKnockout)
        {
            this.messenger = messenger;
            // Listens for both the single-knockout and the shootout checked messages.
            messenger.Register<SingleKnockoutCheckedMessage>(this, OnOptionCheckedMessage);
            messenger.Register<Shootout.ShootoutCheckedMessage>(this, OnOptionCheckedMessage);
        }
        
        protected override void OnCheckOption(bool optionChecked)
        {
            // The message carries the OptionChecked property, not the parameter.
            messenger.Send(new MultipleKnockoutCheckedMessage(OptionChecked));
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            // The option is checked only when the stored knockout type equals the bean's Multiple
            // type.
            return tournamentSetting.KnockoutType.Equals(bean.KnockoutTypes.Multiple);
        }

        protected override void SaveInternal()
        {
            // The percentage is saved together with the Multiple knockout type.
            tournamentSetting.SetKnockoutPercent(bean.KnockoutTypes.Multiple, KnockoutPercent);
        }
    }

    class SingleKnockoutCheckedMessage : BaseTournamentSettingOptionCheckedMessage
    {
        public SingleKnockoutCheckedMessage(bool optionChecked) : base(TounamentSettingOptionType.SingleKnockout, optionChecked)
        {
        }
    }

    class SingleKnockoutViewModel : KnockoutViewModel
    {
        private readonly IMessenger messenger;

        public SingleKnockoutViewModel(IMessenger messenger) : base(TounamentSettingOptionType.SingleKnockout)
        {
            this.messenger = messenger;
            // Listens only for the multiple-knockout message; unlike the multiple option, it does
            // not subscribe to the shootout message.
            messenger.Register<MultipleKnockoutCheckedMessage>(this, OnOptionCheckedMessage);
        }
        protected override void OnCheckOption(bool optionChecked)
        {
            messenger.Send(new SingleKnockoutCheckedMessage(OptionChecked));
        }

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            // The option is checked only when the stored knockout type equals the bean's Single
            // type.
            return tournamentSetting.KnockoutType.Equals(bean.KnockoutTypes.Single);
        }

        protected override void SaveInternal()
        {
            // The percentage is saved together with the Single knockout type.
            tournamentSetting.SetKnockoutPercent(bean.KnockoutTypes.Single, KnockoutPercent);
        }
    }
}
