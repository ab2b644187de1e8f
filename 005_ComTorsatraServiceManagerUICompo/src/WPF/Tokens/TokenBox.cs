/*
 * Keeps a multi-select list box and a string list in step both ways. User picks write a new list
 * to SelectedTags, and a new SelectedTags value reselects the items. The syncing flag stops each
 * direction from triggering the other, and the bindings read Tags, SelectedTags and IsReadOnly
 * from the DataContext.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Tokens {
    /// <summary>
    /// Shows a token box (its DataContext, a TokenViewModel): the tags offered as a list, the picked
    /// ones selected; picking and unpicking writes the view model's SelectedTags.
    /// </summary>
    public class TokenBox : ListBox {
        /// <summary>
        /// BindsTwoWayByDefault lets the constructor's SelectedTags binding write back to the view
        /// model without stating a mode.
        /// </summary>
        public static readonly DependencyProperty SelectedTagsProperty =
            DependencyProperty.Register(nameof(SelectedTags), typeof(IList<string>), typeof(TokenBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedTagsChanged));

        private bool syncing;

        public TokenBox() {
            SelectionMode = SelectionMode.Multiple;
            SetBinding(ItemsSourceProperty, new Binding(nameof(TokenViewModel.Tags)));
            SetBinding(SelectedTagsProperty, new Binding(nameof(TokenViewModel.SelectedTags)));
            // The box is disabled while IsReadOnly is true; a missing or non-bool value counts as
            // false, which leaves the box enabled.
            SetBinding(IsEnabledProperty, new Binding(nameof(TokenViewModel.IsReadOnly)) { Converter = new InverseBooleanConverter() });
        }

        public IList<string> SelectedTags {
            get => (IList<string>)GetValue(SelectedTagsProperty);
            set => SetValue(SelectedTagsProperty, value);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e) {
            base.OnSelectionChanged(e);
            if (!syncing) {
                syncing = true;
                // A new list is assigned each time instead of the old one being edited, so the
                // view model always receives a fresh list.
                SelectedTags = SelectedItems.Cast<string>().ToList();
                syncing = false;
            }
        }

        private static void OnSelectedTagsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var box = (TokenBox)d;
            if (box.syncing) {
                return;
            }

            box.syncing = true;
            box.SelectedItems.Clear();
            // A null value simply clears the selection.
            foreach (var tag in (IList<string>)e.NewValue ?? new string[0]) {
                box.SelectedItems.Add(tag);
            }

            box.syncing = false;
        }

        private class InverseBooleanConverter : IValueConverter {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
                return !(value is bool flag && flag);
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
                return !(value is bool flag && flag);
            }
        }
    }
}
