/*
 * Edits the player result-notification part of a tournament setting. The on/off flag, the
 * notification type, the places count and a message-template selection are stored in one view
 * model. The flag controls whether a template is required and whether the places count is
 * validated. Save writes these values to the setting, or clears them all when notification is off.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Common.NotifyPlayers
{
    internal class NotifyPlayersViewModel : BaseTournamentSettingViewModel
    {
        public NotifyPlayersViewModel(MessageTemplateNavigationService messageTemplateNavigationService)
        {
            // Starts with an empty template list that allows no selection, matching the initial
            // off state of NotifyPlayers.
            MessageTemplatesViewModel = new MessageTemplatesViewModel(messageTemplateNavigationService)
            {
                Items = new ObservableCollection<GuidItemViewModel>(),
                AllowNullItem = true
            };
        }

        public MessageTemplatesViewModel MessageTemplatesViewModel { get; }

        private ObservableCollection<GuidItemViewModel> notificationTypeList;
        public ObservableCollection<GuidItemViewModel> NotificationTypeList { get { return this.notificationTypeList; } set { this.SetPropertyValue(ref this.notificationTypeList, value, nameof(this.NotificationTypeList)); } }

        private bool notifyPlayers;
        public bool NotifyPlayers
        {
            get { return this.notifyPlayers; }
            set
            {
                // The follow-up runs only when SetPropertyValue reports a change, so setting the
                // same value again does not revalidate.
                if (SetPropertyValue(ref this.notifyPlayers, value))
                {
                    OnNotifyPlayersChanged();
                }
            }
        }

        private BLBaseGUID notifyPlayersType;
        public BLBaseGUID NotifyPlayersType
        {
            get { return this.notifyPlayersType; }
            set
            {
                this.SetPropertyValue(ref this.notifyPlayersType, value, nameof(this.NotifyPlayersType));

                // The places field is shown only for the OnFirst type; a hidden places field is
                // also skipped by ValidateProperty.
                this.NotifyPlayersPlacesVisible = value.Equals(TournamentResultNotificationType.OnFirst);
            }
        }

        private int notifyPlayersPlaces;
        public int NotifyPlayersPlaces { get { return this.notifyPlayersPlaces; } set { this.SetPropertyValue(ref this.notifyPlayersPlaces, value, nameof(this.NotifyPlayersPlaces)); } }

        private bool notifyPlayersPlacesVisible;
        public bool NotifyPlayersPlacesVisible { get { return notifyPlayersPlacesVisible; } set { this.SetPropertyValue(ref this.notifyPlayersPlacesVisible, value, nameof(this.NotifyPlayersPlacesVisible)); } }

        public BLTournamentResultNotificationType TournamentResultNotificationType
        {
            // Read directly from the bean, so it is available only after Load has stored the bean.
            get { return this.bean.TournamentResultNotificationType; }
        }

        private void OnNotifyPlayersChanged()
        {
            // Places are revalidated because their error depends on NotifyPlayers.
            Validate(nameof(NotifyPlayersPlaces));

            // An empty template is allowed only while notifications are off; turning them on
            // revalidates the template selection against that rule.
            MessageTemplatesViewModel.AllowNullItem = !NotifyPlayers;
            MessageTemplatesViewModel.Validate();
        }

        public override void Load(TournamentSettingsBean bean)
        {
            base.Load(bean);

            // Runs after base.Load, which has already set IsReadOnly from the bean.
            MessageTemplatesViewModel.IsReadOnly = IsReadOnly;
            NotificationTypeList = ComboUtils.GetGuidItemViewModels(bean.ResultNotificationType);
        }

        public void SetEmailTemplates(IReadOnlyList<BLEntityItem> emailTemplates)
        {
            // A null or empty list leaves the current items and selection unchanged.
            if (emailTemplates == null || !emailTemplates.Any())
            {
                return;
            }

            MessageTemplatesViewModel.Items = ComboUtils.GetGuidItemViewModels(emailTemplates);
            // Preselects the first template, which Init may later replace with the stored template
            // id.
            MessageTemplatesViewModel.SelectedKey = emailTemplates.First().Guid;
        }

        public override void SetDefault()
        {
            NotifyPlayers = false;
            NotifyPlayersType = TournamentResultNotificationType.InPrizes;
            // Two is the smallest count that ValidateProperty accepts.
            NotifyPlayersPlaces = 2;
        }

        public override void Init(BLBaseTournamentSetting tournamentSetting)
        {
            // A null type means notifications are off; the other fields then keep their earlier
            // values, such as those set by SetDefault.
            NotifyPlayers = tournamentSetting.ResultNotificationType != null;
            if (NotifyPlayers)
            {
                NotifyPlayersType = tournamentSetting.ResultNotificationType;
                NotifyPlayersPlaces = tournamentSetting.ResultNotificationPlaces;
                MessageTemplatesViewModel.SelectedKey = tournamentSetting.ResultNotificationTemplateId;
            }
        }

        public override void Save()
        {
            if (NotifyPlayers)
            {
                tournamentSetting.ResultNotificationType = NotifyPlayersType;
                tournamentSetting.ResultNotificationPlaces = NotifyPlayersPlaces;
                tournamentSetting.ResultNotificationTemplateId = MessageTemplatesViewModel.SelectedKey;
            }
            else
            {
                // Turning notification off clears all three stored fields, so values left over
                // from an earlier edit are not saved.
                tournamentSetting.ResultNotificationType = null;
                tournamentSetting.ResultNotificationPlaces = 0;
                tournamentSetting.ResultNotificationTemplateId = null;
            }
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Example: OnFirst with 1 place while notifications are on gives the error; the same 1
            // place passes with another type, because the field is hidden, or when notifications
            // are off.
            if (propertyName == nameof(NotifyPlayersPlaces)
                && NotifyPlayers
                && NotifyPlayersPlacesVisible
                && NotifyPlayersPlaces < 2)
            {
                yield return new ValidationError("Must be greater than 1");
            }
        }
    }
}
