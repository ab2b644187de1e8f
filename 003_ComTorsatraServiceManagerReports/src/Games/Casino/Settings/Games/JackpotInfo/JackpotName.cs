/*
 * Immutable record of a jackpot id, name and current amount; the amount may be null.
 */
using Com.Torsatra.ServiceManager.BizLogic;
 
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    public class JackpotName
    {
        public JackpotName(BLBaseGUID id, string name, decimal? currentAmount)
        {
            this.Id = id;
            this.Name = name;
            CurrentAmount = currentAmount;
        }

        public BLBaseGUID Id { get; }
        public string Name { get; }
        public decimal? CurrentAmount { get; }
    }
}
