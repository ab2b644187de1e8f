using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Tokens {
    /// <summary>
    /// A token box: the tags one can pick and the tags picked.
    /// </summary>
    public class TokenViewModel : BaseViewModel {
        private IList<string> selectedTags;

        /// <summary>
        /// The tags offered for picking.
        /// </summary>
        public ObservableCollection<string> Tags { get; } = new ObservableCollection<string>();

        /// <summary>
        /// The tags picked; null when none is set.
        /// </summary>
        public IList<string> SelectedTags {
            get => selectedTags;
            set => SetPropertyValue(ref selectedTags, value);
        }

        /// <summary>
        /// Replaces the tags offered.
        /// </summary>
        public void SetTags(IReadOnlyList<string> tags) {
            Tags.Clear();
            foreach (var tag in tags ?? new string[0]) {
                Tags.Add(tag);
            }
        }
    }
}
