using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The arguments of the login call: the administrator's login name and password, and the
    /// client's version, which the server may refuse as incompatible.
    /// </summary>
    [Serializable]
    public class TLoginArgs : TBaseTransportObject
    {
        public string login;

        public string password;

        public string clientVersion;
    }

    /// <summary>
    /// The logged-in administrator as the server sends it: the sites (faces) a faces administrator
    /// is limited to, and the permissions granted.
    /// </summary>
    [Serializable]
    public class TAdminLogin : TBaseTransportObject
    {
        public TGuid guid;

        public string login;

        public bool facesAdmin;

        public string[] faces;

        public string[] permissions;
    }

    /// <summary>
    /// The server's answer to a successful login: the server's name, the administrator and the
    /// server's licensed features.
    /// </summary>
    [Serializable]
    public class TLoginResult : TBaseTransportObject
    {
        public string serverName;

        public TAdminLogin admin;

        public TFeatureConfigItem[] features;
    }

    /// <summary>
    /// A licensed feature of the server: its name and the sites (faces) it is licensed for, null
    /// for every site.
    /// </summary>
    [Serializable]
    public class TFeatureConfigItem : TBaseTransportObject
    {
        public string name;

        public string[] faces;
    }
}
