using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions.WPF.ConditionTypeConverters;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.ExtendedConditionsControl
{
    /// <summary>
    /// The base of a conditions list whose rows carry extra data: shows Conditions and adds a row
    /// made by the subclass's nodes factory.
    /// </summary>
    public abstract class ExtendedConditionsControl : UserControl
    {
        public static readonly DependencyProperty ConditionsProperty = DependencyProperty.Register(
            nameof(Conditions), typeof(ObservableCollection<ExtendedCondition>), typeof(ExtendedConditionsControl));

        protected BaseConditionTypeConverter currencyConverter;

        protected ExtendedConditionsControl()
        {
            AddConditionCommand = new DelegateCommand(AddCondition);
        }

        public ObservableCollection<ExtendedCondition> Conditions
        {
            get => (ObservableCollection<ExtendedCondition>)GetValue(ConditionsProperty);
            set => SetValue(ConditionsProperty, value);
        }

        public ICommand AddConditionCommand { get; }

        protected abstract INodesFactory CreateExtendedNodesFactory();

        private void AddCondition()
        {
            if (Conditions != null && CreateExtendedNodesFactory() is ExtendedConditionsControlNodesFactory factory)
            {
                Conditions.Add(factory.CreateCondition());
            }
        }
    }
}
