/*
 * Defines the message a schedule editor sends when its repeat values change, and the base class
 * for schedule-type editors. Each editor listens to ScheduleTypeChangedMessage and marks itself
 * Selected only when the message names its own Schedule, so one selection message updates every
 * registered editor. ValueChangedCommand sends RepeatScheduleChangedMessage, which
 * DisableScheduleViewModel uses to clear a pending timeline error.
 */
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Password;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Disable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Periods
{
    internal class RepeatScheduleChangedMessage
    {
        public RepeatScheduleChangedMessage(bool isValid)
        {
            IsValid = isValid;
        }

        /// <summary>
        /// True when the sender had no critical errors at the moment of sending.
        /// </summary>
        public bool IsValid { get; }
    }

    internal abstract class ScheduleViewModel : BaseTournamentSettingViewModel
    {
        private readonly IMessenger messenger;

        private bool selected;

        protected ScheduleViewModel(IMessenger messenger)
        {
            this.messenger = messenger;
            this.messenger.Register<ScheduleTypeChangedMessage>(this, OnTypeChanged);

            ValueChangedCommand = new DelegateCommand(OnValueChanged);
        }

        public override void Load(TournamentSettingsBean bean)
        {
            base.Load(bean);
            // Read-only state comes from the bean's schedule settings flag.
            IsReadOnly = bean.IsScheduleSettingsReadOnly;
        }

        public abstract string Caption { get; }
        public BLBaseSchedule Schedule { get; protected set; }

        public bool Selected
        {
            get { return selected; }
            set { SetPropertyValue(ref selected, value); }
        }

        public ICommand ValueChangedCommand { get; }

        private void OnTypeChanged(ScheduleTypeChangedMessage message)
        {
            // Compares with ==, so Selected becomes false for every editor whose schedule is not
            // the one sent.
            Selected = message.Schedule == Schedule;
        }

        protected void OnValueChanged()
        {
            // Validity here is based on HasCriticalErrors rather than HasErrors.
            messenger.Send(new RepeatScheduleChangedMessage(!HasCriticalErrors));
        }
    }
}
