using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The CAPTCHA a player was last asked: the id of its result (a DYID_CAPTCHA_RESULT item).
    /// </summary>
    public class BLCaptcha
    {
        public BLCaptcha(BLBaseGUID result)
        {
            Result = result;
        }

        public BLBaseGUID Result { get; }
    }
}
