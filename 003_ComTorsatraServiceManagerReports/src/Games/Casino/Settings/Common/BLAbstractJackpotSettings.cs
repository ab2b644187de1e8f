/*
 * Abstract base for jackpot settings; each subclass builds its own transport object in
 * CreateTransport.
 */
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    public abstract class BLAbstractJackpotSettings : ITransportable<TAbstractJackpotSettings>
    {
        public abstract TAbstractJackpotSettings CreateTransport();
    }
}
