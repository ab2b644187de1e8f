namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit
{
    using System;
    using Com.Torsatra.ServiceManager.Reports.Common;

    /// <summary>
    /// A poker session limit that combines a cooldown with a loss limit over a period. The nullable
    /// amounts and periods can be absent.
    /// </summary>
    internal class LimitsOnPokerSessionsGameRestriction : BaseGameRestriction
    {
        public LimitsOnPokerSessionsGameRestriction(GameRestrictionType type, DateTime setOnDate) : base(type, setOnDate)
        {
        }

        public bool Cooldown { get; set; }

        public DateTime CooldownFinishDate { get; set; }

        public long? CooldownPeriod { get; set; }

        public long? CooldownPeriodLeft { get; set; }

        public bool Deleting { get; set; }

        public Money? LossAmount { get; set; }

        public Money? LossAmountLeft { get; set; }

        public DateTime LossFinishDate { get; set; }

        public long? LossPeriod { get; set; }

        public long? LossPeriodLeft { get; set; }
    }
}
