/*
 * Edits whether tournament participants get a reminder and how long beforehand it is sent, with
 * the period split into a number and a PeriodType unit. Load builds the unit choices from
 * PeriodTypesConverter.MinuteHourDictionary. Init splits the stored RemindParticipantsPeriod with
 * ParsePeriod, and Save recombines number and unit with GetPeriod into tournamentSetting. The edit
 * command opens the reminder message template whose id is held in the loaded bean.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Periods;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Notification
{
    internal class NotifyParticipantsViewModel : BaseTournamentSettingViewModel
    {
        private readonly MessageTemplateNavigationService messageTemplateNavigationService;

        private ObservableCollection<ItemViewModel<PeriodType>> periodTypeList;
        /// <summary>
        /// Nullable unit. When no unit is chosen, Save stores a zero period.
        /// </summary>
        private PeriodType? notifyParticipantsPeriodType;
        private bool notifyParticipants;
        private int notifyParticipantsPeriodValue;

        public NotifyParticipantsViewModel(MessageTemplateNavigationService messageTemplateNavigationService)
        { 
            this.messageTemplateNavigationService = messageTemplateNavigationService;

            EditParticipationTemplateCommand = new DelegateCommand(OnEditParticipationTemplate);
        }

        public ICommand EditParticipationTemplateCommand { get; }

        public ObservableCollection<ItemViewModel<PeriodType>> PeriodTypeList
        {
            get { return periodTypeList; }
            set { SetPropertyValue(ref periodTypeList, value); }
        }

        public PeriodType? NotifyParticipantsPeriodType
        {
            get { return notifyParticipantsPeriodType; }
            set { SetPropertyValue(ref notifyParticipantsPeriodType, value); }
        }

        public bool NotifyParticipants
        {
            get { return notifyParticipants; }
            set
            {
                SetPropertyValue(ref notifyParticipants, value);
                // The period value rule depends on this flag, so toggling it revalidates the
                // value. For example, unchecking it removes a "Must be positive" error on a zero
                // value.
                Validate(ExtractPropertyName(() => NotifyParticipantsPeriodValue));
            }
        }

        public int NotifyParticipantsPeriodValue
        {
            get { return notifyParticipantsPeriodValue; }
            set { SetPropertyValue(ref notifyParticipantsPeriodValue, value); }
        }

        private void OnEditParticipationTemplate()
        {
            var entityId = bean.TournamentParticipationReminderTemplateId;
            messageTemplateNavigationService.Open(entityId);
        }

        public override void Load(TournamentSettingsBean bean)
        {
            base.Load(bean);
            PeriodTypeList = ComboUtils.GetItemViewModels(PeriodTypesConverter.MinuteHourDictionary);
        }

        /// <summary>
        /// Defaults to one minute before, and NotifyParticipants itself is left unchanged.
        /// </summary>
        public override void SetDefault()
        {
            NotifyParticipantsPeriodValue = 1;
            NotifyParticipantsPeriodType = PeriodType.Minute;
        }

        public override void Init(BLBaseTournamentSetting tournamentSetting)
        {
            NotifyParticipants = tournamentSetting.RemindParticipants;
            // With reminders off, the period fields keep their previous values, such as the one
            // minute from SetDefault.
            if (NotifyParticipants)
            {
                // ParsePeriod returns the number as Item1 and the unit as Item2.
                var period = PeriodTypesConverter.ParsePeriod(tournamentSetting.RemindParticipantsPeriod);
                NotifyParticipantsPeriodValue = period.Item1;
                NotifyParticipantsPeriodType = period.Item2;
            }
        }

        public override void Save()
        {
            tournamentSetting.RemindParticipants = NotifyParticipants;
            if (NotifyParticipants)
            {
                // Number and unit are recombined, and with no unit chosen the period is stored as
                // zero.
                tournamentSetting.RemindParticipantsPeriod = NotifyParticipantsPeriodType == null
                    ? TimeSpan.Zero
                    : PeriodTypesConverter.GetPeriod(NotifyParticipantsPeriodValue, NotifyParticipantsPeriodType.Value);
            }
            else
            {
                // A disabled reminder stores a zero period whatever the fields show.
                tournamentSetting.RemindParticipantsPeriod = TimeSpan.Zero;
            }
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only a zero value with reminders enabled is reported as an error.
            if (propertyName == ExtractPropertyName(() => NotifyParticipantsPeriodValue) &&
                NotifyParticipants && NotifyParticipantsPeriodValue == 0)
            {
                yield return new ValidationError("Must be positive");
            }
        }
    }
}
