// Stand-in for DevExpress WPF bars (DevExpress.Xpf.Bars): only the members this program calls.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// Raised when a bar item is clicked.
    /// </summary>
    public class ItemClickEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments for the clicked item.
        /// </summary>
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        /// <summary>
        /// The clicked item.
        /// </summary>
        public BarItem Item { get; }
    }

    /// <summary>
    /// An item of a tool bar.
    /// </summary>
    public abstract class BarItem : FrameworkContentElement
    {
        /// <summary>
        /// The item's caption.
        /// </summary>
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register(nameof(Content), typeof(object), typeof(BarItem));

        /// <summary>
        /// The command run on click.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(BarItem));

        /// <summary>
        /// Whether the item is shown.
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(BarItem), new PropertyMetadata(true));

        /// <summary>
        /// Raised when the item is clicked.
        /// </summary>
        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>
        /// The item's caption.
        /// </summary>
        public object Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        /// <summary>
        /// The command run on click.
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Whether the item is shown.
        /// </summary>
        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        /// <summary>
        /// Raises ItemClick.
        /// </summary>
        internal void RaiseItemClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }
    }

    /// <summary>
    /// A tool bar button.
    /// </summary>
    public class BarButtonItem : BarItem
    {
    }

    /// <summary>
    /// A tool bar item that holds an edit value.
    /// </summary>
    public class BarEditItem : BarItem
    {
        /// <summary>
        /// The edited value.
        /// </summary>
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BarEditItem),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// The edited value.
        /// </summary>
        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }
    }

    /// <summary>
    /// A tool bar that shows its bar items as buttons.
    /// </summary>
    public class ToolBarControl : ItemsControl
    {
        /// <summary>
        /// Creates the tool bar with its items in a row.
        /// </summary>
        public ToolBarControl()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(StackPanel)).WithOrientation());
        }

        /// <summary>
        /// Whether the customization menu is offered.
        /// </summary>
        public bool AllowCustomizationMenu { get; set; } = true;

        /// <summary>
        /// Whether quick customization is offered.
        /// </summary>
        public bool AllowQuickCustomization { get; set; } = true;

        /// <summary>
        /// Makes added bar items logical children, so that they inherit the DataContext.
        /// </summary>
        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (e.NewItems == null)
            {
                return;
            }
            foreach (object item in e.NewItems)
            {
                if (item is BarItem barItem && LogicalTreeHelper.GetParent(barItem) == null)
                {
                    AddLogicalChild(barItem);
                }
            }
        }

        /// <summary>
        /// Each bar item gets a button.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return false;
        }

        /// <summary>
        /// Creates the button for a bar item.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new Button { Margin = new Thickness(1) };
        }

        /// <summary>
        /// Binds the button to its bar item.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (!(element is Button button) || !(item is BarItem barItem))
            {
                return;
            }
            button.SetBinding(ContentControl.ContentProperty, new Binding(nameof(BarItem.Content)) { Source = barItem });
            button.SetBinding(ButtonBase.CommandProperty, new Binding(nameof(BarItem.Command)) { Source = barItem });
            button.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(BarItem.IsVisible))
            {
                Source = barItem,
                Converter = new BooleanToVisibilityConverter()
            });
            button.Click += (sender, args) => barItem.RaiseItemClick();
        }
    }

    internal static class FactoryExtensions
    {
        public static FrameworkElementFactory WithOrientation(this FrameworkElementFactory factory)
        {
            factory.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            return factory;
        }
    }

    /// <summary>
    /// An action that customizes a bar or a grid menu.
    /// </summary>
    public interface IBarManagerControllerAction
    {
    }

    /// <summary>
    /// Holds a list of bar actions, declared in XAML.
    /// </summary>
    [ContentProperty(nameof(Actions))]
    public class BarManagerActionContainer
    {
        /// <summary>
        /// The actions.
        /// </summary>
        public Collection<IBarManagerControllerAction> Actions { get; } = new Collection<IBarManagerControllerAction>();
    }

    /// <summary>
    /// Remembers which WPF element had the keyboard focus.
    /// </summary>
    public static class FocusObserver
    {
        private static object savedFocus;

        /// <summary>
        /// Forgets the saved focus.
        /// </summary>
        public static void Reset()
        {
            savedFocus = null;
        }

        /// <summary>
        /// Saves the element that has the keyboard focus; without force, an already saved element is kept.
        /// </summary>
        public static void SaveFocus(bool force)
        {
            if (savedFocus != null && !force)
            {
                return;
            }
            // Keyboard is found by name: without WPF (under Mono) no element has the focus.
            savedFocus = Type.GetType("System.Windows.Input.Keyboard, PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35", false)?.GetProperty("FocusedElement")?.GetValue(null);
        }
    }
}
