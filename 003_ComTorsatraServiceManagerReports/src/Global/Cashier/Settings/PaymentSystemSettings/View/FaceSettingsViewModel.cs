/*
 * Wraps each face's payment system settings for editing and writes the edits back. Create builds
 * one view model per settings entry and gives them all one shared messenger. The default face's
 * property editors come from CreateDefault with that messenger, while every other face registers
 * on it, so a change to a default value updates that face's DefaultValue. Non-default faces also
 * get a reset command. SaveSettings copies the edited values into the wrapped settings object.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.View
{
    using Com.Torsatra.ServiceManager.Helpers;
    using Com.Torsatra.ServiceManager.UIComponents.WPF;
    using DevExpress.Mvvm;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    internal class FaceSettingsViewModel : BaseViewModel
    {
        private readonly BLPaymentSystemFaceSettings settings;

        private bool isDepositsEnabled;

        private bool isCashoutsEnabled;

        public static ObservableCollection<FaceSettingsViewModel> Create(List<BLPaymentSystemFaceSettings> settingsList)
        {
            var messenger = new Messenger();

            // SingleOrDefault throws when more than one entry is default and yields null when none
            // is, so non-default faces then receive null default properties.
            var defaultSettings = settingsList.SingleOrDefault(settings => settings.IsDefault);

            return new ObservableCollection<FaceSettingsViewModel>(
                settingsList.Select(settings => new FaceSettingsViewModel(settings, defaultSettings?.Properties, messenger)));
        }

        private FaceSettingsViewModel(
            BLPaymentSystemFaceSettings settings,
            IDictionary<string, PaymentSystemProperty> defaultProperties,
            IMessenger messenger)
        {
            this.settings = settings;

            IsDefault = settings.IsDefault;
            IsDepositsEnabled = settings.IsDepositsEnabled;
            IsCashoutsEnabled = settings.IsCashoutsEnabled;

            if (IsDefault)
            {
                Face = "Default";
                PropertyViewModelList = settings.Properties.Values
                    .Select(property => PropertyViewModelFactory.CreateDefault(property, messenger))
                    .ToList();
            }
            else
            {
                Face = settings.Face;
                PropertyViewModelList = settings.Properties.Values
                    .Select(property => PropertyViewModelFactory.Create(property, defaultProperties))
                    .ToList();

                // Message handling relies on this face having a property with the same name as
                // each default property; Single in OnDefaultPropertyChanged throws otherwise.
                messenger.Register<PropertyChangedMessage>(this, OnDefaultPropertyChanged);

                // Only non-default faces get a reset command; for the default face
                // ResetPropertiesCommand stays null.
                ResetPropertiesCommand = new DelegateCommand(ResetProperties);
            }
        }

        public bool IsDefault { get; }

        public string Face { get; }

        public bool IsDepositsEnabled
        {
            get => isDepositsEnabled;
            set => SetPropertyValue(ref isDepositsEnabled, value);
        }

        public bool IsCashoutsEnabled
        {
            get => isCashoutsEnabled;
            set => SetPropertyValue(ref isCashoutsEnabled, value);
        }

        public List<PropertyViewModel> PropertyViewModelList { get; }

        public IDelegateCommand ResetPropertiesCommand { get; }

        public void SaveSettings()
        {
            // The default face's deposit and cashout flags are not written back here; only its
            // property values are.
            if (!IsDefault)
            {
                settings.IsDepositsEnabled = IsDepositsEnabled;
                settings.IsCashoutsEnabled = IsCashoutsEnabled;
            }

            foreach (var propertyViewModel in PropertyViewModelList)
            {
                settings.ChangePropertyValue(propertyViewModel.Name, propertyViewModel.Value);
            }
        }

        private void OnDefaultPropertyChanged(PropertyChangedMessage message)
        {
            PropertyViewModelList
                .Single(property => property.Name == message.Name)
                .DefaultValue = message.Value;
        }

        private void ResetProperties()
        {
            // Only a Yes answer clears the values; any other answer leaves them unchanged.
            if (MessageHelper.ShowQuestionMessage("Reset to default?") != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            foreach (var propertyViewModel in PropertyViewModelList)
            {
                propertyViewModel.Value = string.Empty;
            }
        }
    }
}
