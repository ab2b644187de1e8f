using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// A choice of sites (faces) a report is limited to; none chosen means all the administrator
    /// may see.
    /// </summary>
    [Serializable]
    public class FaceFilter : IChoiceValue
    {
        private readonly List<string> faces;
        private readonly List<string> selectedFaces = new List<string>();

        public FaceFilter(IEnumerable<string> faces)
        {
            this.faces = faces.ToList();
        }

        /// <summary>
        /// The sites offered.
        /// </summary>
        public IReadOnlyList<string> Faces => faces;

        public IReadOnlyList<string> SelectedFaces => selectedFaces;

        /// <summary>
        /// Chooses the sites; a site not offered throws.
        /// </summary>
        public void Select(IEnumerable<string> names)
        {
            var chosen = names.ToList();
            var unknown = chosen.FirstOrDefault(name => !faces.Contains(name));
            if (unknown != null)
            {
                throw new ArgumentOutOfRangeException(nameof(names), unknown, "The site is not offered.");
            }

            selectedFaces.Clear();
            selectedFaces.AddRange(chosen);
        }

        IReadOnlyDictionary<object, string> IChoiceValue.Offered => faces.ToDictionary(face => (object)face, face => face);

        IReadOnlyList<object> IChoiceValue.Chosen => selectedFaces;

        void IChoiceValue.Choose(IReadOnlyList<object> values) => Select(values.Cast<string>());

        public override string ToString()
        {
            return string.Join(", ", selectedFaces);
        }
    }

    /// <summary>
    /// Gives a filter field the choice of the server's sites (faces) the administrator may see,
    /// when the server is licensed for the feature; otherwise the field stays unset.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class FaceSelectorAttribute : FilterSelectorAttribute
    {
        public FaceSelectorAttribute(object featureKey)
        {
            FeatureKey = (Enum)featureKey;
        }

        public Enum FeatureKey { get; }

        public override object CreateSelector(Type fieldType, IServer server)
        {
            if (!FeatureManager.Instance.HasFeature(new Feature(FeatureKey), server))
            {
                return null;
            }

            var admin = ((ServerConnect)server).Admin;
            var faces = SessionDataCache.Instance[server].FacesDictionary.Keys.Where(face => !admin.IsFacesAdmin || admin.Faces.Contains(face));
            return new FaceFilter(faces);
        }
    }
}
