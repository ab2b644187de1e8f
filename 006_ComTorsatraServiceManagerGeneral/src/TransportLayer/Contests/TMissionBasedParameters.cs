using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The parameters of a mission-based contest on the wire: whether its leaderboard is hidden and
    /// its missions.
    /// </summary>
    [Serializable]
    public class TMissionBasedParameters : TBaseTransportObject
    {
        public bool hideLeaderboard;

        public TBaseMission[] missions;
    }

    /// <summary>
    /// A mission's name in one language.
    /// </summary>
    [Serializable]
    public class TMissionName : TBaseTransportObject
    {
        public string languageCode;

        public string name;
    }

    /// <summary>
    /// What every mission kind sends: its type, names, number, hits, points, state and instant prize.
    /// </summary>
    [Serializable]
    public abstract class TBaseMission : TBaseTransportObject
    {
        public TGuid missionType;

        public TMissionName[] names;

        public int missionNumber;

        public int maxHitsPerParticipant;

        public TDecimal missionPoints;

        public bool paused;

        public bool hidden;

        public TBaseBonusSetting instantPrize;
    }

    /// <summary>
    /// An amount in one currency, by its code.
    /// </summary>
    [Serializable]
    public class TCurrencyMoney : TBaseTransportObject
    {
        public string currency;

        public TDecimal amount;
    }

    /// <summary>
    /// What the casino game missions add: the games filter and the least bet a round per currency.
    /// </summary>
    [Serializable]
    public abstract class TCasinoGameMission : TBaseMission
    {
        public TGuid gamesFilter;

        public TCurrencyMoney[] minBetPerRound;
    }

    /// <summary>
    /// Accumulate an amount of winnings in casino games.
    /// </summary>
    [Serializable]
    public class TAccumulateWinningsInCasinoGamesMission : TCasinoGameMission
    {
        public TMoney wins;

        public TDecimal minBetPerRoundForInternalWallet;
    }

    /// <summary>
    /// Win a number of casino game rounds in a row.
    /// </summary>
    [Serializable]
    public class TGetWinningStreakInCasinoGamesMission : TCasinoGameMission
    {
        public int rounds;
    }

    /// <summary>
    /// Play a number of hands at the poker tables of a filter.
    /// </summary>
    [Serializable]
    public class TPlayHandsMission : TBaseMission
    {
        public int handsNumber;

        public bool inSingleEvent;

        public bool handsMustBeWinInRow;

        public bool playerMustPlaceBet;

        public bool playerMustPlaceBetOnAllStreets;

        public bool playerMustShowdown;

        public bool playerMustWin;

        public bool onlyRakedHands;

        public bool minThreeActivePlayers;

        public TGuid tablesFilter;
    }

    /// <summary>
    /// Win a number of hands against a card combination in a poker game type.
    /// </summary>
    [Serializable]
    public class TWinHandsAgainstCombinationMission : TBaseMission
    {
        public TGuid combination;

        public bool combinationMustIncludePocketCards;

        public TGuid gameType;

        public int handsNumber;

        public bool minThreeActivePlayers;

        public bool onlyRakedHands;

        public string pocketCard1;

        public string pocketCard2;

        public bool pocketCardsPaired;

        public bool pocketCardsSuited;

        public TGuid tablesFilter;
    }

    /// <summary>
    /// Play a number of the tournaments of a filter, optionally finishing them a given way.
    /// </summary>
    [Serializable]
    public class TPlayTournamentsMission : TBaseMission
    {
        public TGuid playerMust;

        public int playerMustNumber;

        public TGuid tournamentsFilter;

        public int tournamentsNumber;
    }

    /// <summary>
    /// Knock a number of players out of the tournaments of a filter.
    /// </summary>
    [Serializable]
    public class TKickPlayersMission : TBaseMission
    {
        public bool inSingleEvent;

        public int kickoutsNumber;

        public TGuid tournamentsFilter;
    }

    /// <summary>
    /// The server's ids of the mission types.
    /// </summary>
    [Serializable]
    public class TMissionTypes : TBaseTransportObject
    {
        public TGuid earnCompPoints;

        public TGuid playHands;

        public TGuid playTournaments;

        public TGuid kickPlayers;

        public TGuid getSpecificCombination;

        public TGuid exchangeCp;

        public TGuid generateRake;

        public TGuid enterLobby;

        public TGuid accumulateWinningsInCasinoGames;

        public TGuid getSpecificPrizeInSlotGames;

        public TGuid getWinningStreakInCasinoGames;

        public TGuid placeBetsInCasinoGames;

        public TGuid playRoundsInCasinoGames;

        public TGuid earnCpLevel;

        public TGuid bluffAtCashTables;

        public TGuid goAllInAtCashTables;

        public TGuid winHandsAgainstCombination;
    }

    /// <summary>
    /// The server's ids of how a player must finish the tournaments of a play-tournaments mission.
    /// </summary>
    [Serializable]
    public class TPlayTournamentsMissionPlayerMust : TBaseTransportObject
    {
        public TGuid eliminatedFirst;

        public TGuid eliminatedOnBubble;

        public TGuid reachPrizes;

        public TGuid reachTop;

        public TGuid reachedFinalTable;

        public TGuid takePlace;

        public TGuid wonTicket;

        public TGuid winNothing;

        public TGuid eliminatedBeforePrizes;
    }

    /// <summary>
    /// One poker game type's specific combination options: the combinations a mission may name.
    /// </summary>
    [Serializable]
    public class TSclGameTypeConfig : TBaseTransportObject
    {
        public TGuid gameType;

        public string gameTypeName;

        public TCombination[] combinations;
    }
}
