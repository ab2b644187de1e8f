/*
 * Holds a tournament password being edited and exposes a command that fills it with a freshly
 * generated value from PasswordService. The mask text comes from the same service. An empty or
 * whitespace password is reported only while AllowValidation is set, so an owner such as
 * PasswordViewModel can switch the check on and off. Load copies the read-only state from the
 * settings bean.
 */
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.PauseOnFinalTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Password
{
    internal class PasswordEditViewModel : BaseValidateViewModel
    {
        private readonly PasswordService service;

        private string password;

        private string passwordMask;

        /// <summary>
        /// Chains to the private constructor first, so the generate command exists before the
        /// service and display flags are stored.
        /// </summary>
        public PasswordEditViewModel(PasswordService service, bool isVisiblePassword = true)
            : this()
        {
            this.service = service;
            IsVisiblePassword = isVisiblePassword;
            PasswordMask = service.PasswordMask;
        }

        private PasswordEditViewModel()
        {
            GeneratePasswordCommand = new DelegateCommand(GenerateNewPassword);
        }

        public bool IsVisiblePassword
        {
            get;
            set;
        }

        public string PasswordMask
        {
            get => passwordMask;
            set => SetPropertyValue(ref passwordMask, value);
        }

        public string Password
        {
            get => password;
            set => SetPropertyValue(ref password, value);
        }

        /// <summary>
        /// Plain auto-property without change notification, so setting it does not rerun validation
        /// by itself.
        /// </summary>
        public bool AllowValidation
        {
            get;
            set;
        }

        public ICommand GeneratePasswordCommand
        {
            get;
        }

        public bool IsSimpleFontSize
        {
            get;
            set;
        }

        public void Load(TournamentSettingsBean bean)
        {
            IsReadOnly = bean.IsGeneralSettingsReadOnly;
        }

        /// <summary>
        /// Generates new tournament password.
        /// </summary>
        private void GenerateNewPassword()
        {
            // Replaces whatever was typed. The service always returns six digits, so a generated
            // value never fails the empty check.
            Password = service.GeneratePassword();
        }

        #region IDataErrorInfo

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // While AllowValidation is false, no error is produced for any property, even a null
            // password.
            if (AllowValidation && propertyName == nameof(Password) && string.IsNullOrWhiteSpace(Password))
            {
                yield return new ValidationError(Resources.VALUE_CANT_BE_EMPTY);
            }
        }

        #endregion
    }
}
