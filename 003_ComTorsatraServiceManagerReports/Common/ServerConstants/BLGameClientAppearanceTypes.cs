using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the client types whose appearance the game clients appearance editor sets.
    /// </summary>
    public class BLGameClientAppearanceTypes
    {
        public BLGameClientAppearanceTypes(TGameClientAppearanceTypes transport)
        {
            DesktopClient = transport?.desktopClient.GetBaseGUID();
            MobileClient = transport?.mobileClient.GetBaseGUID();
        }

        public BLBaseGUID DesktopClient { get; }

        public BLBaseGUID MobileClient { get; }
    }
}
