using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// An email template by its id and name.
    /// </summary>
    [Serializable]
    public class TNamedEmailTemplate : TBaseTransportObject
    {
        public TGuid guid;

        public string name;
    }
}
