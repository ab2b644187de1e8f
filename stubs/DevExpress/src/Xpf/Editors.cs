// Stand-in for DevExpress WPF editors (DevExpress.Xpf.Editors): only the members this program calls.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// Raised before an editor's value changes; setting IsCancel keeps the old value.
    /// </summary>
    public class EditValueChangingEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments for a change from oldValue to newValue.
        /// </summary>
        public EditValueChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// The value before the change.
        /// </summary>
        public object OldValue { get; }

        /// <summary>
        /// The value after the change.
        /// </summary>
        public object NewValue { get; }

        /// <summary>
        /// Set to true to keep the old value.
        /// </summary>
        public bool IsCancel { get; set; }
    }

    /// <summary>
    /// Raised when an editor's popup closed.
    /// </summary>
    public class ClosePopupEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments with the value the popup ended with.
        /// </summary>
        public ClosePopupEventArgs(object editValue)
        {
            EditValue = editValue;
        }

        /// <summary>
        /// The value the popup ended with.
        /// </summary>
        public object EditValue { get; }
    }

    /// <summary>
    /// Base of the editors: holds an edit value and a read-only flag.
    /// </summary>
    public class BaseEdit : Control
    {
        /// <summary>
        /// The edited value.
        /// </summary>
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, CoerceEditValue));

        /// <summary>
        /// Whether the user may change the value.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(BaseEdit), new PropertyMetadata(false));

        /// <summary>
        /// Raised before the value changes.
        /// </summary>
        public event EventHandler<EditValueChangingEventArgs> EditValueChanging;

        /// <summary>
        /// The edited value.
        /// </summary>
        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        /// <summary>
        /// Whether the user may change the value.
        /// </summary>
        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        private static object CoerceEditValue(DependencyObject d, object baseValue)
        {
            var edit = (BaseEdit)d;
            object oldValue = edit.GetValue(EditValueProperty);
            if (Equals(oldValue, baseValue) || edit.EditValueChanging == null)
            {
                return baseValue;
            }
            var args = new EditValueChangingEventArgs(oldValue, baseValue);
            edit.EditValueChanging(edit, args);
            return args.IsCancel ? oldValue : baseValue;
        }

        /// <summary>
        /// A template holding one element of type T whose property is bound two-way to EditValue.
        /// </summary>
        internal static ControlTemplate CreateTemplate(Type controlType, Type elementType, DependencyProperty valueProperty, DependencyProperty readOnlyProperty)
        {
            var factory = new FrameworkElementFactory(elementType);
            factory.SetBinding(valueProperty, new Binding(nameof(EditValue))
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
            if (readOnlyProperty != null)
            {
                factory.SetBinding(readOnlyProperty, new Binding(nameof(IsReadOnly)) { RelativeSource = RelativeSource.TemplatedParent });
            }
            return new ControlTemplate(controlType) { VisualTree = factory };
        }
    }

    /// <summary>
    /// A text editor.
    /// </summary>
    public class TextEdit : BaseEdit
    {
        /// <summary>
        /// Shows the value in a text box.
        /// </summary>
        public TextEdit()
        {
            Template = CreateTemplate(GetType(), typeof(TextBox), TextBox.TextProperty, System.Windows.Controls.Primitives.TextBoxBase.IsReadOnlyProperty);
        }
    }

    /// <summary>
    /// A text editor with buttons.
    /// </summary>
    public class ButtonEdit : TextEdit
    {
    }

    /// <summary>
    /// A text editor with a drop-down list.
    /// </summary>
    public class ComboBoxEdit : ButtonEdit
    {
        private const string PartComboBox = "PART_ComboBox";

        /// <summary>
        /// The items offered in the drop-down list.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(System.Collections.IEnumerable), typeof(ComboBoxEdit));

        /// <summary>
        /// Shows the value in a combo box.
        /// </summary>
        public ComboBoxEdit()
        {
            var factory = new FrameworkElementFactory(typeof(ComboBox));
            factory.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ItemsSource)) { RelativeSource = RelativeSource.TemplatedParent });
            factory.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(nameof(EditValue))
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Mode = BindingMode.TwoWay
            });
            factory.Name = PartComboBox;
            Template = new ControlTemplate(typeof(ComboBoxEdit)) { VisualTree = factory };
        }

        /// <summary>
        /// Raised when the drop-down list closed.
        /// </summary>
        public event EventHandler<ClosePopupEventArgs> PopupClosed;

        /// <summary>
        /// The items offered in the drop-down list.
        /// </summary>
        public System.Collections.IEnumerable ItemsSource
        {
            get => (System.Collections.IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Hooks the combo box of the template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild(PartComboBox) is ComboBox comboBox)
            {
                comboBox.DropDownClosed += (sender, args) => OnPopupClosed();
            }
        }

        private void OnPopupClosed()
        {
            PopupClosed?.Invoke(this, new ClosePopupEventArgs(EditValue));
        }
    }

    /// <summary>
    /// A check box editor.
    /// </summary>
    public class CheckEdit : BaseEdit
    {
        /// <summary>
        /// Shows the value in a check box.
        /// </summary>
        public CheckEdit()
        {
            Template = CreateTemplate(GetType(), typeof(CheckBox), System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, null);
        }
    }

    /// <summary>
    /// A list box editor.
    /// </summary>
    public class ListBoxEdit : BaseEdit
    {
    }

    /// <summary>
    /// Shows its value as a link.
    /// </summary>
    public class HyperlinkEdit : BaseEdit
    {
        /// <summary>
        /// Shows the value as underlined text.
        /// </summary>
        public HyperlinkEdit()
        {
            var factory = new FrameworkElementFactory(typeof(TextBlock));
            factory.SetBinding(TextBlock.TextProperty, new Binding(nameof(EditValue)) { RelativeSource = RelativeSource.TemplatedParent });
            factory.SetValue(TextBlock.TextDecorationsProperty, TextDecorations.Underline);
            factory.SetValue(TextBlock.ForegroundProperty, System.Windows.Media.Brushes.Blue);
            Template = new ControlTemplate(typeof(HyperlinkEdit)) { VisualTree = factory };
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Whether a click opens the value as an address.
        /// </summary>
        public bool AllowAutoNavigate { get; set; } = true;

        /// <summary>
        /// Opens the value as an address when AllowAutoNavigate is set.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (AllowAutoNavigate && EditValue is string address && Uri.IsWellFormedUriString(address, UriKind.Absolute))
            {
                System.Diagnostics.Process.Start(address);
            }
        }
    }
}
