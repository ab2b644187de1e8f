using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedSingleSelectorControl {
    /// <summary>
    /// A node of a grouped single-select tree: a group with its items as children, or an item
    /// with its key.
    /// </summary>
    public class TreeItemViewModel<T> : BaseViewModel {
        public TreeItemViewModel(T key, string text) {
            Key = key;
            Text = text;
        }

        internal TreeItemViewModel(string groupText, IReadOnlyList<TreeItemViewModel<T>> children) {
            Text = groupText;
            Children = children;
            IsGroup = true;
        }

        public T Key { get; }

        public string Text { get; }

        public bool IsGroup { get; }

        /// <summary>
        /// The items of a group; null for an item.
        /// </summary>
        public IReadOnlyList<TreeItemViewModel<T>> Children { get; }

        public override string ToString() {
            return Text;
        }
    }
}
