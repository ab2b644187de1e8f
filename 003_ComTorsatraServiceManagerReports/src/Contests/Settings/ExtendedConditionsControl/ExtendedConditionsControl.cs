/*
 * A WPF control base for editing a list of extended conditions. Its dependency properties take the
 * list, the formula menu, the condition objects and the selected row from the owner, and it writes
 * a validation message back through ConditionErrors. It keeps that message current by handling the
 * list's CollectionChanged and each row's PropertyChanged, and it re-subscribes whenever the list
 * is replaced or its contents change. A change to the menu or to the condition objects also
 * rechecks. Checking and formula insertion both go through an ExtendedConditionsBuilder made fresh
 * from ConditionObjects and FormulaMenuItems, and a subclass only supplies the nodes factory that
 * makes new rows.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions.WPF.ConditionTypeConverters;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.ExtendedConditionsControl
{
    /// <summary>
    /// The base of a conditions list whose rows carry extra data: shows Conditions, adds a row
    /// made by the subclass's nodes factory, puts the formula menu's parameters into the selected
    /// condition and reports the conditions' errors through ConditionErrors.
    /// </summary>
    public abstract class ExtendedConditionsControl : UserControl
    {
        /// <summary>
        /// Replacing the list moves the CollectionChanged subscription to the new list and
        /// rewatches its rows, through OnConditionsChanged.
        /// </summary>
        public static readonly DependencyProperty ConditionsProperty = DependencyProperty.Register(
            nameof(Conditions), typeof(ObservableCollection<ExtendedCondition>), typeof(ExtendedConditionsControl),
            new PropertyMetadata(null, OnConditionsChanged));

        /// <summary>
        /// The menu and the condition objects both feed the builder, so a new value of either
        /// rechecks the conditions.
        /// </summary>
        public static readonly DependencyProperty FormulaMenuItemsProperty = DependencyProperty.Register(
            nameof(FormulaMenuItems), typeof(ObservableCollection<IMenuItem>), typeof(ExtendedConditionsControl),
            new PropertyMetadata(null, OnCheckedDataChanged));

        public static readonly DependencyProperty ConditionObjectsProperty = DependencyProperty.Register(
            nameof(ConditionObjects), typeof(IReadOnlyDictionary<string, BLConditionObject>), typeof(ExtendedConditionsControl),
            new PropertyMetadata(null, OnCheckedDataChanged));

        /// <summary>
        /// Two-way by default, so the owner's bound property receives the error text that
        /// CheckConditions writes.
        /// </summary>
        public static readonly DependencyProperty ConditionErrorsProperty = DependencyProperty.Register(
            nameof(ConditionErrors), typeof(string), typeof(ExtendedConditionsControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Set by the owner or its grid, and read by InsertFormula to pick the row that takes the
        /// parameter.
        /// </summary>
        public static readonly DependencyProperty SelectedConditionProperty = DependencyProperty.Register(
            nameof(SelectedCondition), typeof(ExtendedCondition), typeof(ExtendedConditionsControl));

        protected BaseConditionTypeConverter currencyConverter;

        /// <summary>
        /// The rows whose Condition changes are watched.
        /// </summary>
        private readonly List<ExtendedCondition> watchedConditions = new List<ExtendedCondition>();

        /// <summary>
        /// The commands are created once here, so bindings to them stay valid for the control's
        /// life.
        /// </summary>
        protected ExtendedConditionsControl()
        {
            AddConditionCommand = new DelegateCommand(AddCondition);
            InsertFormulaCommand = new DelegateCommand<IMenuItem>(InsertFormula);
        }

        public ObservableCollection<ExtendedCondition> Conditions
        {
            get => (ObservableCollection<ExtendedCondition>)GetValue(ConditionsProperty);
            set => SetValue(ConditionsProperty, value);
        }

        public ObservableCollection<IMenuItem> FormulaMenuItems
        {
            get => (ObservableCollection<IMenuItem>)GetValue(FormulaMenuItemsProperty);
            set => SetValue(FormulaMenuItemsProperty, value);
        }

        public IReadOnlyDictionary<string, BLConditionObject> ConditionObjects
        {
            get => (IReadOnlyDictionary<string, BLConditionObject>)GetValue(ConditionObjectsProperty);
            set => SetValue(ConditionObjectsProperty, value);
        }

        public string ConditionErrors
        {
            get => (string)GetValue(ConditionErrorsProperty);
            set => SetValue(ConditionErrorsProperty, value);
        }

        public ExtendedCondition SelectedCondition
        {
            get => (ExtendedCondition)GetValue(SelectedConditionProperty);
            set => SetValue(SelectedConditionProperty, value);
        }

        public ICommand AddConditionCommand { get; }

        public ICommand InsertFormulaCommand { get; }

        /// <summary>
        /// Called afresh on every AddCondition, and the result is kept only when it is an
        /// ExtendedConditionsControlNodesFactory.
        /// </summary>
        protected abstract INodesFactory CreateExtendedNodesFactory();

        private void AddCondition()
        {
            // A row is added only when a list is set and the factory has that type. With any other
            // factory, Add does nothing. Adding raises CollectionChanged, which watches and checks
            // the new row.
            if (Conditions != null && CreateExtendedNodesFactory() is ExtendedConditionsControlNodesFactory factory)
            {
                Conditions.Add(factory.CreateCondition());
            }
        }

        /// <summary>
        /// Only a selected row takes the parameter.
        /// </summary>
        private void InsertFormula(IMenuItem item)
        {
            if (SelectedCondition != null && item != null)
            {
                // A fresh builder per call always sees the current ConditionObjects and
                // FormulaMenuItems.
                CreateBuilder().InsertFormula(SelectedCondition, item);
            }
        }

        private ExtendedConditionsBuilder CreateBuilder()
        {
            return new ExtendedConditionsBuilder(ConditionObjects, FormulaMenuItems);
        }

        private static void OnConditionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ExtendedConditionsControl)d;
            // Detaching the old list stops its later changes from rewatching rows that no longer
            // belong to this control.
            if (e.OldValue is ObservableCollection<ExtendedCondition> oldConditions)
            {
                oldConditions.CollectionChanged -= control.OnConditionsCollectionChanged;
            }

            if (e.NewValue is ObservableCollection<ExtendedCondition> newConditions)
            {
                newConditions.CollectionChanged += control.OnConditionsCollectionChanged;
            }

            // Runs even when the new value is null. In that case it drops every row subscription,
            // and CheckConditions leaves ConditionErrors unchanged.
            control.WatchConditions();
        }

        private static void OnCheckedDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ExtendedConditionsControl)d).CheckConditions();
        }

        private void OnConditionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            WatchConditions();
        }

        private void OnConditionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Condition rechecks, and other row properties are ignored.
            if (e.PropertyName == nameof(ExtendedCondition.Condition))
            {
                CheckConditions();
            }
        }

        /// <summary>
        /// Watches the rows the list holds now and checks them.
        /// </summary>
        private void WatchConditions()
        {
            // Unsubscribing every previously watched row first keeps each row subscribed at most
            // once, however often this runs, and a removed row stops triggering checks. Rebuilding
            // from the whole list, rather than from e.NewItems and e.OldItems, also covers a
            // Reset.
            foreach (var condition in watchedConditions)
            {
                condition.PropertyChanged -= OnConditionPropertyChanged;
            }

            watchedConditions.Clear();
            if (Conditions != null)
            {
                // A copy, so later changes to Conditions cannot change the set of rows that are
                // unsubscribed next time.
                watchedConditions.AddRange(Conditions);
            }

            foreach (var condition in watchedConditions)
            {
                condition.PropertyChanged += OnConditionPropertyChanged;
            }

            CheckConditions();
        }

        private void CheckConditions()
        {
            // With no list, the previous error text stays in place.
            if (Conditions != null)
            {
                // SetCurrentValue keeps the owner's binding of ConditionErrors.
                SetCurrentValue(ConditionErrorsProperty, CreateBuilder().Check(Conditions));
            }
        }
    }
}
