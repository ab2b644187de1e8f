using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A parameter of the tournament that a TLT condition formula may read, on the wire.
    /// </summary>
    [Serializable]
    public class TTltFormulaParameter : TBaseTransportObject
    {
        public string name;
    }
}
