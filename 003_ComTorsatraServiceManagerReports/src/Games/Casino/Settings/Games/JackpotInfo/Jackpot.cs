/*
 * Abstract base for jackpot entities that only forwards to the Entity constructors, with or
 * without an id.
 */
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    public abstract class Jackpot : Entity
    {
        protected Jackpot() { }

        protected Jackpot(BLBaseGUID id)
            : base(id) { }
    }
}
