using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// The administrator logged in to a server. A faces administrator works only with the sites
    /// (faces) listed for him; any other administrator works with every site.
    /// </summary>
    public class BLAdminLogin
    {
        private readonly string[] faces;

        private readonly string[] permissions;

        protected BLAdminLogin(TAdminLogin admin, IServer server)
        {
            Login = admin.login;
            IsFacesAdmin = admin.facesAdmin;
            faces = admin.faces ?? new string[0];
            permissions = admin.permissions ?? new string[0];
        }

        /// <summary>
        /// The login name the administrator logged in with.
        /// </summary>
        public string Login { get; }

        /// <summary>
        /// True when the administrator is limited to the sites in Faces.
        /// </summary>
        public bool IsFacesAdmin { get; }

        /// <summary>
        /// The sites of a faces administrator; empty for one who is not limited.
        /// </summary>
        public IReadOnlyCollection<string> Faces => faces;

        /// <summary>
        /// The names of the permissions the server granted the administrator.
        /// </summary>
        public IReadOnlyCollection<string> Permissions => permissions;

        /// <summary>
        /// True when the administrator may work with at least one of the given sites: always for an
        /// administrator who is not a faces administrator.
        /// </summary>
        public bool HasAnyFace(IEnumerable<string> objectFaces)
        {
            return !IsFacesAdmin || objectFaces.Any(face => faces.Contains(face));
        }

        public override string ToString() => Login;
    }
}
