using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A rule of the server's logic that refused a call: its code and its named parameters.
    /// </summary>
    [Serializable]
    public class TLogicError : TBaseTransportObject
    {
        public string code;

        public TLogicErrorParameter[] parameters;
    }

    /// <summary>
    /// One parameter of a logic error, its value written as text.
    /// </summary>
    [Serializable]
    public class TLogicErrorParameter : TBaseTransportObject
    {
        public string name;

        public string value;
    }
}
