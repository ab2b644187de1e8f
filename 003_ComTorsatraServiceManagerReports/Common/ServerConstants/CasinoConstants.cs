using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the kinds of jackpot.
    /// </summary>
    public class JackpotTypeIds
    {
        public JackpotTypeIds(TJackpotTypeIds transport)
        {
            BadBeatJackpot = transport?.badBeatJackpot.GetBaseGUID();
            CasinoJackpot = transport?.casinoJackpot.GetBaseGUID();
            ContestJackpot = transport?.contestJackpot.GetBaseGUID();
            ContestJackpotV2 = transport?.contestJackpotV2.GetBaseGUID();
            GoldJackpot = transport?.goldJackpot.GetBaseGUID();
            TournamentJackpot = transport?.tournamentJackpot.GetBaseGUID();
            WindfallJackpot = transport?.windfallJackpot.GetBaseGUID();
            BountyJackpot = transport?.bountyJackpot.GetBaseGUID();
        }

        public BLBaseGUID BadBeatJackpot { get; }

        public BLBaseGUID CasinoJackpot { get; }

        public BLBaseGUID ContestJackpot { get; }

        public BLBaseGUID ContestJackpotV2 { get; }

        public BLBaseGUID GoldJackpot { get; }

        public BLBaseGUID TournamentJackpot { get; }

        public BLBaseGUID WindfallJackpot { get; }

        public BLBaseGUID BountyJackpot { get; }
    }

    /// <summary>
    /// The ids of the statuses of a jackpot the client tells apart.
    /// </summary>
    public class BLJackpotStatus
    {
        public BLJackpotStatus(TJackpotStatus transport)
        {
            Active = transport?.active.GetBaseGUID();
            ActiveWithPendingSettings = transport?.activeWithPendingSettings.GetBaseGUID();
        }

        public BLBaseGUID Active { get; }

        public BLBaseGUID ActiveWithPendingSettings { get; }
    }

    /// <summary>
    /// The ids of the kinds of tournament.
    /// </summary>
    public class BLTourneyTypes
    {
        public BLTourneyTypes(TTourneyTypeIds transport)
        {
            Regular = transport?.regular.GetBaseGUID();
            SitAndGo = transport?.sitAndGo.GetBaseGUID();
            Live = transport?.live.GetBaseGUID();
            Windfall = transport?.windfall.GetBaseGUID();
        }

        public BLBaseGUID Regular { get; }

        public BLBaseGUID SitAndGo { get; }

        public BLBaseGUID Live { get; }

        public BLBaseGUID Windfall { get; }
    }

    /// <summary>
    /// The ids of the GUI variants of a casino game's math.
    /// </summary>
    public class BLCasinoGameMathGui
    {
        public BLCasinoGameMathGui(TCasinoGameMathGui transport)
        {
            Empty = transport?.empty.GetBaseGUID();
        }

        public BLBaseGUID Empty { get; }
    }

    /// <summary>
    /// The ids of the kinds of slot machine availability.
    /// </summary>
    public class BLSlotMachineAvailabilityTypes
    {
        public BLSlotMachineAvailabilityTypes(TSlotMachineAvailabilityTypes transport)
        {
            Lobby = transport?.lobby.GetBaseGUID();
        }

        public BLBaseGUID Lobby { get; }
    }

    /// <summary>
    /// The ids of the kinds of remote game.
    /// </summary>
    public class BLRemoteGameTypes
    {
        public BLRemoteGameTypes(TRemoteGameTypes transport)
        {
            Casino = transport?.casino.GetBaseGUID();
        }

        public BLBaseGUID Casino { get; }
    }

    /// <summary>
    /// The ids of the club (poker) game types the client tells apart.
    /// </summary>
    public class BLClubGameTypes
    {
        public BLClubGameTypes(TClubGameTypes transport)
        {
            TexasHoldem = transport?.texasHoldem.GetBaseGUID();
            TeenPatti = transport?.teenPatti.GetBaseGUID();
            Mixed = transport?.mixed.GetBaseGUID();
            Turkish = transport?.turkish.GetBaseGUID();
            Seka21 = transport?.seka21.GetBaseGUID();
        }

        public BLBaseGUID TexasHoldem { get; }

        public BLBaseGUID TeenPatti { get; }

        public BLBaseGUID Mixed { get; }

        public BLBaseGUID Turkish { get; }

        public BLBaseGUID Seka21 { get; }
    }
}
