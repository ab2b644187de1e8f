using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A row of a poker tournament tables history (windfall tables): the tournament's caption, the
    /// hands played and when the table was opened and closed.
    /// </summary>
    [Serializable]
    public class TPokerTournamentTable : TIdentifiableTransportObject
    {
        public string caption;

        public int hands;

        public TDateTime startDate;

        public TDateTime finishDate;
    }

    /// <summary>
    /// The filter of a poker tournament tables history: the period, a hand, and a player who sat
    /// at the table by nickname, login or short ID.
    /// </summary>
    [Serializable]
    public class TPokerTournamentTableFilter : TRepPeriodFilter
    {
        public string hand;

        public string playerNickname;

        public string playerLogin;

        public int? playerShortId;
    }

    /// <summary>
    /// The CAPTCHA a player was last asked: its result.
    /// </summary>
    [Serializable]
    public class TCaptcha : TBaseTransportObject
    {
        public TGuid result;
    }

    /// <summary>
    /// A player's ban: when, by whom and why.
    /// </summary>
    [Serializable]
    public class TBanInfo : TBaseTransportObject
    {
        public DateTime date;

        public string admin;

        public string reason;
    }

    /// <summary>
    /// The ids of the statuses of a player's tournament entry.
    /// </summary>
    [Serializable]
    public class TTournamentPlayerStatuses : TBaseTransportObject
    {
        public TGuid registered;

        public TGuid playing;

        public TGuid finished;

        public TGuid unregistered;
    }

    /// <summary>
    /// A player's summary in the Player Explorer: the player and the date his registration was
    /// completed (none while it is not).
    /// </summary>
    [Serializable]
    public class TPlayerSummaryInfo : TIdentifiableTransportObject
    {
        public TPlayer player;

        public TDateTime registrationDate;
    }

    /// <summary>
    /// The player summaries of the players given (the explorer's players).
    /// </summary>
    [Serializable]
    public class TPlayerSummaryInfoFilter : TBaseFilter
    {
        public TGuid[] players;
    }
}
