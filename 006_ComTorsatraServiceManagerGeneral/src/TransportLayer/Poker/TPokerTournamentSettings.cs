using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A row of the poker Sit'n'Go settings list: what the list shows of one setting.
    /// </summary>
    [Serializable]
    public class TPokerTournamentSettings : TBaseTournamentSettingListItem
    {
        public int settingId;

        public string seriesName;

        public string bountyJackpotName;

        public string[] attributes;

        public string[] tags;

        public TGuid walletType;

        public string game;

        public int seats;

        public TDecimal buyIn;

        public TDecimal fee;

        public TDecimal rebuyCost;

        public TDecimal addonCost;

        public TDecimal guaranteedPrize;

        public string payoutTableName;

        public int levelLengthMinutes;

        public int minPlayers;

        public TDecimal chipsPerPlayer;

        public string accessRuleName;

        public int played;
    }

    /// <summary>
    /// A row of the Sit'n'Go settings list for a Chinese poker setting.
    /// </summary>
    [Serializable]
    public class TChinesePokerTournamentSettings : TPokerTournamentSettings
    {
    }

    /// <summary>
    /// The request of the Sit'n'Go settings list: a name mask and the chosen statuses (none: all).
    /// </summary>
    [Serializable]
    public class TSitNGoSettingsFilter : TBaseFilter
    {
        public string name;

        public TGuid[] status;
    }
}
