using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// How many regular, Sit'n'Go and windfall tournaments there are.
    /// </summary>
    [Serializable]
    public class TTourneyCounts : TBaseTransportObject
    {
        public int regularTourneyCount;

        public int sitandgoTourneyCount;

        public int windfallCount;
    }

    /// <summary>
    /// One player's entry in a poker tournament, with the fraud marks of the player's sessions.
    /// </summary>
    [Serializable]
    public class TTournamentPlayer : TIdentifiableTransportObject
    {
        public TGuid tournamentId;

        public string tournamentCaption;

        public TGuid tournamentStatus;

        public TPlayer user;

        public string playerFace;

        public int entry;

        public TGuid status;

        public TIntRange place;

        public string buyIn;

        public TMoney prize;

        public string prizeType;

        public TMoney compPoints;

        public TMoney bountyJpWinAmount;

        public int bountyJpWinCount;

        public TDecimal startingStack;

        public TDecimal finishingStack;

        public bool lrProtection;

        public bool hud;

        public TGuid[] thirdPartySoft;

        public string[] loginDeviceIds;

        public string[] ipAddresses;

        public TGuid[] clients;

        public TGuid[] operatingSystems;

        public TSessionStatisticsList statisticsList;

        public TCaptcha captcha;

        public TTextSource[] details;

        public TBanInfo banInfo;
    }

    /// <summary>
    /// The fraud part of the tournament players filter: banned or not, CAPTCHA results and
    /// third-party software (empty lists leave them out).
    /// </summary>
    [Serializable]
    public class TFraudFilter : TBaseTransportObject
    {
        public bool? banned;

        public TGuid[] captchaResults;

        public TGuid[] thirdPartySoft;
    }

    /// <summary>
    /// The tournament players report's filter: the tournaments, the players' sites, login,
    /// nickname, short ID, status, IP address, device IDs, HUD, the fraud marks and the statistics
    /// to show.
    /// </summary>
    [Serializable]
    public class TTournamentPlayersFilter : TBaseFilter
    {
        public TGuid[] tournamentGuids;

        public string[] faces;

        public THistoryGamerLogin login;

        public THistoryGamerNickname nickname;

        public THistoryGamerShortId shortId;

        public TGuid[] status;

        public string ipAddress;

        public TGuid[] loginDeviceGuids;

        public bool hud;

        public TFraudFilter fraudFilter;

        public string[] statistics;
    }

    /// <summary>
    /// A change of a player's tournament money: the player, the site and the kind of change, with
    /// the amount, comment, initiator and date of every adjustment.
    /// </summary>
    [Serializable]
    public class TTournamentMoneyAdjustment : TBaseAdjustment
    {
        public TPlayer player;

        public string face;

        public TGuid type;
    }

    /// <summary>
    /// The tournament-money adjustments report's filter: the adjustments filter plus the kinds of
    /// change.
    /// </summary>
    [Serializable]
    public class TTournamentMoneyAdjustmentFilter : TPlayerAdjustmentListFilter
    {
        public TGuid[] type;
    }

    /// <summary>
    /// Adjusts the tournament money of each player by the same amount, with one comment.
    /// </summary>
    [Serializable]
    public class TAdjustTournamentMoneyArgs : TBaseTransportObject
    {
        public TMoney amount;

        public string comment;

        public TGuid[] playerGuids;
    }
}
