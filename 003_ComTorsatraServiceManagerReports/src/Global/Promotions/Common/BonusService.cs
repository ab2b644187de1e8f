using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common
{
    /// <summary>
    /// What the bonus settings list works with: the server the bonuses are paid on.
    /// </summary>
    internal class BonusService
    {
        public BonusService(IServer server)
        {
            Server = server;
        }

        public IServer Server { get; }
    }
}
