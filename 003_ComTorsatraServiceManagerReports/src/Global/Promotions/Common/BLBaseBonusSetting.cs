namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common
{
    /// <summary>
    /// The base of the bonus settings a promotion, a mission or a contest prize pays.
    /// </summary>
    internal abstract class BLBaseBonusSetting
    {
    }
}
