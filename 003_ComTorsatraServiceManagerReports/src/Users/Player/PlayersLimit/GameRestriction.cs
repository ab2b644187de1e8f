/*
 * A restriction that adds a period name and a name, plus chips and time limits that are nullable,
 * so either one can be absent.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit
{
    using System;
    using Com.Torsatra.ServiceManager.Reports.Common;

    internal class GameRestriction : BaseGameRestriction
    {
        public GameRestriction(DateTime setOnDate, GameRestrictionType type, string periodName) : base(type, setOnDate)
        {
            PeriodName = periodName;
        }

        public string PeriodName { get; }

        public Money? ChipsLimit { get; set; }

        public long? TimeLimit { get; set; }

        public string Name { get; set; }
    }
}
