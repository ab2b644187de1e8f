using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// One piece of a text the server composes (a memo, a description): plain text, shown as it is.
    /// </summary>
    [Serializable]
    public class TTextSource : TBaseTransportObject
    {
        public string text;
    }
}
