using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A message (e-mail) template as the server keeps it: its name, the template type it is of
    /// (null for none), its subject and text.
    /// </summary>
    [Serializable]
    public class TEmailTemplate : TBaseTransportObject
    {
        public TGuid guid;

        public string name;

        public TGuid templateType;

        public string subject;

        public string text;
    }
}
