using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The ids of the kinds of period a count of periods is given in.
    /// </summary>
    [Serializable]
    public class TDatePeriodIds : TBaseTransportObject
    {
        public TGuid daily;
    }
}
