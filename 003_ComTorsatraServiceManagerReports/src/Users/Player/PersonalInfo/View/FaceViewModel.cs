/*
 * Feeds the grouped face configuration into a single-select control and rejects an empty
 * selection.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo.View
{
    using System.Collections.Generic;
    using System.Linq;
    using Com.Torsatra.ServiceManager.Reports.Common.Faces;
    using Properties;
    using UIComponents.WPF.GroupedSingleSelectorControl;
    using UIComponents.WPF.Validation;

    public class FaceViewModel : GroupedSingleSelectViewModel<string>
    {
        public FaceViewModel(BLFacesConfig config)
        {
            // Copies each group into a read-only map where every face is both the key and the
            // shown text; ToDictionary throws ArgumentException if one group lists the same face
            // twice.
            IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> collection =
                config.GroupedFacesCollection.ToDictionary(
                    domain => domain.Key,
                    domain => (IReadOnlyDictionary<string, string>)domain.Value.ToDictionary(face => face, face => face)
                );
            
            Init(collection);
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Only SelectedItem is checked, and only for null; any other property name yields no
            // errors.
            if (propertyName == nameof(SelectedItem) && SelectedItem is null)
            {
                yield return new ValidationError(Resources.VALUE_CANT_BE_EMPTY, false);
            }
        }
    }
}
