namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit
{
    using System;
    using System.ComponentModel;
    using Com.Torsatra.ServiceManager.Reports.Common;

    /// <summary>
    /// A poker session limit that combines a cooldown with a loss limit over a period. The nullable
    /// amounts and periods can be absent. What is left of them, their finish dates and the deleting
    /// mark are neither loaded nor sent, so the limits dialog does not show them.
    /// </summary>
    internal class LimitsOnPokerSessionsGameRestriction : BaseGameRestriction
    {
        public LimitsOnPokerSessionsGameRestriction(GameRestrictionType type, DateTime setOnDate) : base(type, setOnDate)
        {
        }

        public bool Cooldown { get; set; }

        [Browsable(false)]
        public DateTime CooldownFinishDate { get; set; }

        public long? CooldownPeriod { get; set; }

        [Browsable(false)]
        public long? CooldownPeriodLeft { get; set; }

        [Browsable(false)]
        public bool Deleting { get; set; }

        public Money? LossAmount { get; set; }

        [Browsable(false)]
        public Money? LossAmountLeft { get; set; }

        [Browsable(false)]
        public DateTime LossFinishDate { get; set; }

        public long? LossPeriod { get; set; }

        [Browsable(false)]
        public long? LossPeriodLeft { get; set; }
    }
}
