using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The ids of the kinds of jackpot.
    /// </summary>
    [Serializable]
    public class TJackpotTypeIds : TBaseTransportObject
    {
        public TGuid badBeatJackpot;

        public TGuid casinoJackpot;

        public TGuid contestJackpot;

        public TGuid contestJackpotV2;

        public TGuid goldJackpot;

        public TGuid tournamentJackpot;

        public TGuid windfallJackpot;

        public TGuid bountyJackpot;
    }

    /// <summary>
    /// The ids of the statuses of a jackpot the client tells apart.
    /// </summary>
    [Serializable]
    public class TJackpotStatus : TBaseTransportObject
    {
        public TGuid active;

        public TGuid activeWithPendingSettings;
    }

    /// <summary>
    /// The ids of the kinds of tournament.
    /// </summary>
    [Serializable]
    public class TTourneyTypeIds : TBaseTransportObject
    {
        public TGuid regular;

        public TGuid sitAndGo;

        public TGuid live;

        public TGuid windfall;
    }

    /// <summary>
    /// The ids of the GUI variants of a casino game's math.
    /// </summary>
    [Serializable]
    public class TCasinoGameMathGui : TBaseTransportObject
    {
        public TGuid empty;
    }

    /// <summary>
    /// The ids of the kinds of slot machine availability.
    /// </summary>
    [Serializable]
    public class TSlotMachineAvailabilityTypes : TBaseTransportObject
    {
        public TGuid lobby;
    }

    /// <summary>
    /// The ids of the kinds of remote game.
    /// </summary>
    [Serializable]
    public class TRemoteGameTypes : TBaseTransportObject
    {
        public TGuid casino;
    }

    /// <summary>
    /// The ids of the club (poker) game types the client tells apart.
    /// </summary>
    [Serializable]
    public class TClubGameTypes : TBaseTransportObject
    {
        public TGuid texasHoldem;

        public TGuid teenPatti;

        public TGuid mixed;

        public TGuid turkish;

        public TGuid seka21;
    }
}
