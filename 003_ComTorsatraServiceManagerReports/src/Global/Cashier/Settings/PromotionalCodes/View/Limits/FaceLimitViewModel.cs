/*
 * Lets the user pick which faces a code may be used on, one checkable item per face grouped by
 * domain. Init builds the items from the faces-by-domain map. Value reads and writes the ticked
 * names, and SetOldValue compares them with the stored list. Value must be set after Init, because
 * setting it only ticks items that already exist.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits
{
    /// <summary>
    /// A limit to the faces (sites) the code may be used on, listed by domain.
    /// </summary>
    public class FaceLimitViewModel : LimitViewModel
    {
        private ObservableCollection<FaceItemViewModel> faces = new ObservableCollection<FaceItemViewModel>();

        public ObservableCollection<FaceItemViewModel> Faces
        {
            get => faces;
            private set => SetPropertyValue(ref faces, value);
        }

        public void Init(IReadOnlyDictionary<string, IReadOnlyList<string>> facesByDomains)
        {
            // A null map gives an empty list; otherwise each domain's faces are flattened into
            // items, keeping the domain and map order.
            Faces = new ObservableCollection<FaceItemViewModel>(
                (facesByDomains ?? new Dictionary<string, IReadOnlyList<string>>())
                .SelectMany(domain => domain.Value.Select(face => new FaceItemViewModel(domain.Key, face))));
        }

        /// <summary>
        /// The ticked faces; setting it ticks the faces named.
        /// </summary>
        public List<string> Value
        {
            // Builds a new list on every read, so changing the returned list does not tick any
            // face.
            get => Faces.Where(face => face.IsSelected).Select(face => face.Name).ToList();
            set
            {
                foreach (var face in Faces)
                {
                    // A null value unticks every face, and names not among Faces are ignored. A
                    // face name that appears under two domains is ticked in both.
                    face.IsSelected = value != null && value.Contains(face.Name);
                }

                // No backing field changes here, so the notification is raised by hand for bound
                // views.
                OnPropertyChanged();
            }
        }

        public void SetOldValue(IReadOnlyList<string> oldValue)
        {
            var current = IsChecked ? Value : new List<string>();
            var old = oldValue ?? new List<string>();
            // Compares the ticked names with the old list as a set, plus a count check. For
            // example, [a, b] against [b, a] is unchanged, while [a] against [a, b] is changed
            // because the counts differ. An unchecked limit compares as an empty list.
            IsChanged = current.Count != old.Count || current.Except(old).Any();
        }
    }

    /// <summary>
    /// A face in the faces limit.
    /// </summary>
    public class FaceItemViewModel : BaseViewModel
    {
        public FaceItemViewModel(string domain, string name)
        {
            Domain = domain;
            Name = name;
        }

        public string Domain { get; }

        public string Name { get; }

        private bool isSelected;

        /// <summary>
        /// Value reads and writes this flag across all the items.
        /// </summary>
        public bool IsSelected
        {
            get => isSelected;
            set => SetPropertyValue(ref isSelected, value);
        }
    }
}
