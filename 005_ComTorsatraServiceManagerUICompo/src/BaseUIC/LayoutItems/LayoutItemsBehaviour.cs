/*
 * Fills a DevExpress LayoutControl from a collection of layout entry view models. When the
 * ItemsSource attached property receives a new collection, the behaviour empties the control and
 * then adds, in collection order, a LayoutGroup for each group entry, with one LayoutItem per
 * child, and a LayoutItem for each loose entry. Every created element gets its view model as
 * DataContext and the style from LayoutGroupStyle or LayoutItemStyle. Each value view model is
 * placed in a ContentControl, so WPF picks a data template for it by its type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.LayoutControl;
using LayoutItem = DevExpress.Xpf.LayoutControl.LayoutItem;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems
{
    public class LayoutItemsBehaviour : Behavior<LayoutControl>
    {
        /// <summary>
        /// Only replacing the whole collection triggers a rebuild. Later adds or removes inside the
        /// same collection are not observed here.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.RegisterAttached("ItemsSource", typeof(ObservableCollection<BaseLayoutItemViewModel>), typeof(LayoutItemsBehaviour), new PropertyMetadata(null, OnPropertyChanged));

        public Style LayoutGroupStyle { get; set; }
        public Style LayoutItemStyle { get; set; }

        /// <summary>
        /// The property must be set on the behaviour instance itself, because the owner is cast to
        /// LayoutItemsBehaviour and the cast fails on any other object.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ((LayoutItemsBehaviour) dependencyObject).OnItemsSourcePropertyChanged(dependencyObject, eventArgs);
        }

        public static void SetItemsSource(DependencyObject dependencyObject, ObservableCollection<BaseLayoutItemViewModel> value)
        {
            dependencyObject.SetValue(ItemsSourceProperty, value);
        }

        public static ObservableCollection<BaseLayoutItemViewModel> GetItemsSource(DependencyObject dependencyObject)
        {
            return (ObservableCollection<BaseLayoutItemViewModel>)dependencyObject.GetValue(ItemsSourceProperty);
        }

        private void OnItemsSourcePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // Removes every child of the control, including any not created here, before the new
            // collection is built. If there was no old value, existing children stay.
            if (e.OldValue != null)
            {
                AssociatedObject.Children.Clear();
            }

            // A null value, or one of another type, ends here and leaves the control as it is
            // after the clear.
            if (!(e.NewValue is ObservableCollection<BaseLayoutItemViewModel> items))
            {
                return;
            }

            if (items.Any())
            {
                AddItems(AssociatedObject, items);
            }
        }

        private void AddItems(LayoutControl layoutControl, IReadOnlyList<BaseLayoutItemViewModel> items)
        {
            foreach (var itemViewModel in items)
            {
                layoutControl.Children.Add(CreateItem(itemViewModel));
            }
        }

        private UIElement CreateItem(BaseLayoutItemViewModel baseItemViewModel)
        {
            switch (baseItemViewModel)
            {
                // Groups nest only one level: their children are plain entries built by
                // CreateLayoutItem. A group's own help settings reach the view only through its
                // DataContext.
                case GroupLayoutItemViewModel groupItemViewModel:
                    var groupView = new LayoutGroup
                    {
                        DataContext = groupItemViewModel,
                        Style = LayoutGroupStyle
                    };

                    foreach (var item in groupItemViewModel.Items)
                    {
                        groupView.Children.Add(CreateLayoutItem(item));
                    }

                    return groupView;

                case LayoutItemViewModel itemViewModel:
                    return CreateLayoutItem(itemViewModel);

                // Any entry type other than a group or a plain item is rejected with an exception,
                // which stops the build partway.
                default:
                    throw new ArgumentOutOfRangeException(nameof(baseItemViewModel));
            }
        }

        /// <summary>
        /// Subclasses can override this to build a different element per row. The default shows the
        /// value view model as ContentControl content, inside a styled LayoutItem whose DataContext
        /// is the row.
        /// </summary>
        protected virtual UIElement CreateLayoutItem(LayoutItemViewModel layoutItemViewModel)
        {
            var contentControl = new ContentControl
            {
                Content = layoutItemViewModel.ValueViewModel
            };

            var layoutItem = new LayoutItem
            {
                DataContext = layoutItemViewModel,
                Style = LayoutItemStyle,
                Content = contentControl
            };

            return layoutItem;
        }
    }
}
