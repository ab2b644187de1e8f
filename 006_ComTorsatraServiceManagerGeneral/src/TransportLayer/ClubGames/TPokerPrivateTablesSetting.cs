using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A private tables setting as a report row: the rake structure it links to, if any.
    /// </summary>
    [Serializable]
    public class TPokerPrivateTablesSetting : TIdentifiableTransportObject
    {
        public TGuid rakeStructureId;
    }

    /// <summary>
    /// The filter of the private tables settings list; it has no conditions of its own.
    /// </summary>
    [Serializable]
    public class TPokerPrivateTablesSettingFilter : TBaseFilter
    {
    }
}
