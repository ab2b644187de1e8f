using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A user found by the user search: his guid, login, full name and user type.
    /// </summary>
    [Serializable]
    public class TFoundUser : TBaseTransportObject
    {
        public TGuid guid;

        public string name;

        public string fullName;

        public TGuid userType;
    }
}
