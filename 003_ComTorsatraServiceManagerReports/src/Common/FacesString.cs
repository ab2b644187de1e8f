using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common
{
    /// <summary>
    /// The sites (faces) of an object, shown as a list; no sites means all of them.
    /// </summary>
    [Serializable]
    public class FacesString : IComparable
    {
        public FacesString(IEnumerable<string> faces, IServer server)
        {
            Faces = (faces ?? new string[0]).ToList();
            var admin = (server as ServerConnect)?.Admin;
            // A site administrator may change the object only when it is on no site outside his.
            AdminFacesAreIncluded = admin == null || !admin.IsFacesAdmin
                                    || (Faces.Count > 0 && Faces.All(face => admin.Faces.Contains(face)));
        }

        public IReadOnlyList<string> Faces { get; }

        /// <summary>
        /// Whether the logged-in administrator has every site of the object.
        /// </summary>
        public bool AdminFacesAreIncluded { get; }

        public int CompareTo(object obj)
        {
            return string.Compare(ToString(), obj?.ToString(), StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            return Faces.Count == 0 ? "All" : string.Join(", ", Faces);
        }
    }
}
