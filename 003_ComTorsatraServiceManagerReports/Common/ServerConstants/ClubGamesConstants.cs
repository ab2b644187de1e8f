using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the attributes a poker table group may have.
    /// </summary>
    public class BLPokerTableAttributes
    {
        public BLPokerTableAttributes(TPokerTableAttributes transport)
        {
            Straddle = transport?.straddle.GetBaseGUID();
            StraddleRestraddle = transport?.straddleRestraddle.GetBaseGUID();
            RunItTwice = transport?.runItTwice.GetBaseGUID();
            RunItThreeTimes = transport?.runItThreeTimes.GetBaseGUID();
            Flipout = transport?.flipout.GetBaseGUID();
            AllInOrFold = transport?.allInOrFold.GetBaseGUID();
            Boost = transport?.boost.GetBaseGUID();
            ButtonBlind = transport?.buttonBlind.GetBaseGUID();
        }

        public BLBaseGUID Straddle { get; }

        public BLBaseGUID StraddleRestraddle { get; }

        public BLBaseGUID RunItTwice { get; }

        public BLBaseGUID RunItThreeTimes { get; }

        public BLBaseGUID Flipout { get; }

        public BLBaseGUID AllInOrFold { get; }

        public BLBaseGUID Boost { get; }

        public BLBaseGUID ButtonBlind { get; }
    }

    /// <summary>
    /// The ids of how a table group is shared among the servers of a network.
    /// </summary>
    public class BLSharedTypes
    {
        public BLSharedTypes(TSharedTypes transport)
        {
            Local = transport?.local.GetBaseGUID();
        }

        /// <summary>
        /// Kept on this server only.
        /// </summary>
        public BLBaseGUID Local { get; }
    }

    /// <summary>
    /// The ids of the options a game of the games config may have.
    /// </summary>
    public class BLGamesConfigOptions
    {
        public BLGamesConfigOptions(TGamesConfigOptions transport)
        {
            AnteRequired = transport?.anteRequired.GetBaseGUID();
        }

        /// <summary>
        /// The game is played with an ante.
        /// </summary>
        public BLBaseGUID AnteRequired { get; }
    }
}
