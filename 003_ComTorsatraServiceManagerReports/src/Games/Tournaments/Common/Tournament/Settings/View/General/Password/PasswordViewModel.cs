/*
 * Edits the tournament password option: whether a password is required, whether one password
 * serves all scheduled tournaments or each gets its own, and the password text held by a nested
 * PasswordEditViewModel. A type choice flows from SelectedPasswordType to IsSinglePassword and
 * then to SendPasswordTypeMessage. That method updates the nested model's validation switch and
 * broadcasts a PasswordTypeChangedMessage. Schedule changes arrive by message and only change the
 * tooltip. Loading builds a two-entry type list from the bean's GUIDs, and resetting sets the type
 * back to no password.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Password
{
    internal class PasswordViewModel : BaseTournamentSettingOptionViewModel
    {
        private readonly IMessenger messenger;
        private readonly PasswordService service;

        private bool isSinglePassword;
        private bool isOnceType;

        private string tooltip;
        private PasswordEditViewModel passwordModel;
        private ObservableCollection<GuidItemViewModel> tournamentPasswordTypeList;
        private BLBaseGUID selectedPasswordType;

        public PasswordViewModel(IMessenger messenger, PasswordService service)
            : base(TounamentSettingOptionType.Password)
        {
            this.messenger = messenger;
            this.service = service;
            // The nested editor shares the same service, so generated passwords and the mask come
            // from one place. Its validation starts enabled and is recomputed each time the type
            // message is sent.
            PasswordModel = new PasswordEditViewModel(service)
            {
                IsSimpleFontSize = true,
                AllowValidation = true
            };

            PasswordTypeChangedCommand = new DelegateCommand(OnPasswordTypeChanged);
            PasswordVisibilityChangedCommand = new DelegateCommand(OnVisibilityChanged);

            messenger.Register<ScheduleTypeChangedMessage>(this, OnScheduleTypeChanged);
        }

        public ICommand PasswordTypeChangedCommand
        {
            get;
        }

        public ICommand PasswordVisibilityChangedCommand
        {
            get;
        }

        public bool IsOnceType
        {
            get => isOnceType;
            set
            {
                SetPropertyValue(ref isOnceType, value);
                // Recomputed on every set, so the tooltip always matches the latest schedule type.
                Tooltip = IsOnceType
                    ? Resources.YOU_CAN_VIEW_SCHEDULE_TAB
                    : Resources.INDIVIDUAL_PASSWORD_WILL_GENERATED;
            }
        }

        public ObservableCollection<GuidItemViewModel> TournamentPasswordTypeList
        {
            get => tournamentPasswordTypeList;
            set => SetPropertyValue(ref tournamentPasswordTypeList, value);
        }

        public BLBaseGUID SelectedPasswordType
        {
            get => selectedPasswordType;
            set
            {
                SetPropertyValue(ref selectedPasswordType, value);

                // Compares with Equals against the bean's single-for-all GUID; any other
                // selection, such as individual-for-each, makes IsSinglePassword false.
                var isSinglePasswordForAll = selectedPasswordType.Equals(bean.PasswordTypes.SingleForAll);

                IsSinglePassword = isSinglePasswordForAll;
            }
        }

        public bool IsSinglePassword
        {
            get => isSinglePassword;
            set
            {
                SetPropertyValue(ref isSinglePassword, value);
                // Every set sends the type message, even when the value does not change.
                OnPasswordTypeChanged();
            }
        }

        public bool OnlyGlobalPasswordAvailable => service.OnlyGlobalPasswordAvailable;

        public string Tooltip
        {
            get => tooltip;
            set => SetPropertyValue(ref tooltip, value);
        }

        public PasswordEditViewModel PasswordModel
        {
            get
            {
                return passwordModel;
            }

            set
            {
                SetPropertyValue(ref passwordModel, value);
            }
        }

        public string GetNewPassword()
        {
            return service.GeneratePassword();
        }

        protected override WebDocPage DocPage => WebDocPages.DOCS_URL_TOURNEY_PASSWORD_START;

        #region Implementation of BaseTournamentSettingsEditViewModel

        public override void Load(TournamentSettingsBean bean)
        {
            base.Load(bean);

            PasswordModel.Load(bean);

            // NoPassword has no entry here, so the list offers only the two password types.
            IReadOnlyDictionary<BLBaseGUID, string> tournamentPasswordTypeCaptionDict =
                new Dictionary<BLBaseGUID, string>
                {
                    [bean.PasswordTypes.SingleForAll] = Resources.SINGLE_FOR_ALL,
                    [bean.PasswordTypes.IndividualForEach] = Resources.INDIVIDUAL_FOR_EACH
                };

            TournamentPasswordTypeList = ComboUtils.GetGuidItemViewModels(tournamentPasswordTypeCaptionDict);
        }

        /// <summary>
        /// Order matters: OptionChecked is cleared first, so the type change below sends false and
        /// leaves validation off for the null password.
        /// </summary>
        public override void SetDefault()
        {
            OptionChecked = false;
            PasswordModel.Password = null;
            SelectedPasswordType = bean.PasswordTypes.SingleForAll;
            IsOnceType = true;
        }

        private void UpdateAllowValidation(bool optionChecked)
        {
            // The empty-password check applies only to the single-for-all type while the option is
            // checked.
            PasswordModel.AllowValidation = IsSinglePassword & optionChecked;
        }

        #endregion

        #region Implementation of BaseTournamentSettingsOptionViewModel

        protected override bool CalcCheckOption(BLBaseTournamentSetting tournamentSetting)
        {
            // NoPassword, or any other GUID, leaves the option unchecked.
            return tournamentSetting.PasswordType.Equals(bean.PasswordTypes.SingleForAll)
                   || tournamentSetting.PasswordType.Equals(bean.PasswordTypes.IndividualForEach);
        }

        protected override void SaveInternal()
        {
        }

        /// <summary>
        /// Clears both the text and the type, which is the state CalcCheckOption reads as
        /// unchecked.
        /// </summary>
        protected override void Reset()
        {
            tournamentSetting.Password = null;
            tournamentSetting.PasswordType = bean.PasswordTypes.NoPassword;
        }

        #endregion

        #region Event handlers

        private void OnPasswordTypeChanged()
        {
            SendPasswordTypeMessage();
        }

        private void OnVisibilityChanged()
        {
            SendPasswordTypeMessage();
        }

        private void SendPasswordTypeMessage()
        {
            UpdateAllowValidation(OptionChecked);
            // True only for individual-for-each with the option on; single-for-all with the option
            // on sends false.
            messenger.Send(new PasswordTypeChangedMessage(!IsSinglePassword && OptionChecked));
        }

        private void OnScheduleTypeChanged(ScheduleTypeChangedMessage message)
        {
            IsOnceType = message.IsOnceType;
        }

        #endregion
    }
}
