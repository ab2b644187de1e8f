using System.Collections.Generic;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.View
{
    /// <summary>
    /// Editor of one payment system property on a face. On the default face (built with a
    /// messenger) every change of the value is sent to the other faces; on another face
    /// DefaultValue shows what an empty value stands for.
    /// </summary>
    internal class PropertyViewModel : BaseViewModel
    {
        private readonly IMessenger messenger;

        private string value;

        private string defaultValue;

        public PropertyViewModel(PaymentSystemProperty property, IMessenger messenger)
        {
            this.messenger = messenger;
            Name = property.Name;
            value = property.Value;
        }

        public string Name { get; }

        public string Value
        {
            get => value;
            set
            {
                if (SetPropertyValue(ref this.value, value))
                {
                    messenger?.Send(new PropertyChangedMessage(Name, value));
                }
            }
        }

        public string DefaultValue
        {
            get => defaultValue;
            set => SetPropertyValue(ref defaultValue, value);
        }
    }

    /// <summary>
    /// A change of a default face's property value: the property's name and its new value.
    /// </summary>
    internal class PropertyChangedMessage
    {
        public PropertyChangedMessage(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }

    /// <summary>
    /// Builds the editor that fits a property: a choice for a property with items, a text of
    /// several lines, or a plain text.
    /// </summary>
    internal static class PropertyViewModelFactory
    {
        /// <summary>
        /// An editor of the default face, which sends its changes through the messenger.
        /// </summary>
        public static PropertyViewModel CreateDefault(PaymentSystemProperty property, IMessenger messenger)
        {
            if (property.Items != null && property.Items.Count > 0)
            {
                return new ComboBoxPropertyViewModel(property, messenger);
            }

            return property.IsMultiline
                ? new MultilinePropertyViewModel(property, messenger)
                : new PropertyViewModel(property, messenger);
        }

        /// <summary>
        /// An editor of another face, showing the default face's value of the same property.
        /// </summary>
        public static PropertyViewModel Create(PaymentSystemProperty property, IDictionary<string, PaymentSystemProperty> defaultProperties)
        {
            var viewModel = CreateDefault(property, null);
            if (defaultProperties != null && defaultProperties.TryGetValue(property.Name, out var defaultProperty))
            {
                viewModel.DefaultValue = defaultProperty.Value;
            }

            return viewModel;
        }
    }
}
