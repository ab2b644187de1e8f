using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Common.Faces
{
    /// <summary>
    /// The sites (faces) of a server grouped by their domain, in the order the server lists them.
    /// </summary>
    public class BLFacesConfig
    {
        public BLFacesConfig(IEnumerable<KeyValuePair<string, string>> facesWithDomains)
        {
            GroupedFacesCollection = facesWithDomains
                .GroupBy(face => face.Value ?? string.Empty, face => face.Key)
                .ToDictionary(group => group.Key, group => (IReadOnlyList<string>)group.ToList());
        }

        /// <summary>
        /// The face names by domain.
        /// </summary>
        public IReadOnlyDictionary<string, IReadOnlyList<string>> GroupedFacesCollection { get; }
    }
}
