using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the poker betting structures the client tells apart.
    /// </summary>
    public class BLPokerGameTypes
    {
        public BLPokerGameTypes(TPokerGameTypes transport)
        {
            NoLimit = transport?.noLimit.GetBaseGUID();
            Limit = transport?.limit.GetBaseGUID();
        }

        public BLBaseGUID NoLimit { get; }

        public BLBaseGUID Limit { get; }
    }

    /// <summary>
    /// The ids of the blind positions of a poker table: small and big blind, or blinds on the button.
    /// </summary>
    public class BLBlindPosition
    {
        public BLBlindPosition(TBlindPositionTypes transport)
        {
            SmallBig = transport?.smallBig.GetBaseGUID();
            Button = transport?.button.GetBaseGUID();
        }

        public BLBaseGUID SmallBig { get; }

        public BLBaseGUID Button { get; }
    }

    /// <summary>
    /// The ids of the Open Face Chinese poker scorings (16 or 24 points).
    /// </summary>
    public class BLOfcScoringTypes
    {
        public BLOfcScoringTypes(TOfcScoringTypes transport)
        {
            Scoring16 = transport?.scoring16.GetBaseGUID();
            Scoring24 = transport?.scoring24.GetBaseGUID();
        }

        public BLBaseGUID Scoring16 { get; }

        public BLBaseGUID Scoring24 { get; }
    }

    /// <summary>
    /// The ids of the Open Face Chinese poker fantasy kinds.
    /// </summary>
    public class BLOfcFantasyTypes
    {
        public BLOfcFantasyTypes(TOfcFantasyTypes transport)
        {
            None = transport?.none.GetBaseGUID();
        }

        public BLBaseGUID None { get; }
    }

    /// <summary>
    /// The ids of the Open Face Chinese poker royalty tables.
    /// </summary>
    public class BLOfcRoyaltyTypes
    {
        public BLOfcRoyaltyTypes(TOfcRoyaltyTypes transport)
        {
            Russian = transport?.russian.GetBaseGUID();
            American = transport?.american.GetBaseGUID();
        }

        public BLBaseGUID Russian { get; }

        public BLBaseGUID American { get; }
    }

    /// <summary>
    /// The wallet pockets of the settings screens' wallet pickers.
    /// </summary>
    public class BLWalletPocket
    {
    }
}
