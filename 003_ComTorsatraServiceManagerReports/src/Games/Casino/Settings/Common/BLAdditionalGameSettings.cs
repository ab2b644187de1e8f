/*
 * Abstract base for additional game table settings; each subclass must build the matching
 * transport object in CreateTransport.
 */
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    internal abstract class BLAdditionalGameSettings : ITransportable<TAdditionalGameTableSettings>
    {
        public abstract TAdditionalGameTableSettings CreateTransport();
    }
}
