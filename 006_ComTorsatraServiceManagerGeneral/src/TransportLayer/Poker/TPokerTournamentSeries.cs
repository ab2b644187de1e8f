using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A poker satellite tournament series: its name, wallet and pocket, whether it runs, and its links.
    /// </summary>
    [Serializable]
    public class TPokerTournamentSeries : TIdentifiableTransportObject
    {
        public string name;

        public bool enableSeries;

        public TGuid walletType;

        public TGuid pocket;

        public TTournamentSeriesLink[] links;

        /// <summary>
        /// The ids of the stored settings deleted from the series.
        /// </summary>
        public TGuid[] deletedSettingIds;
    }

    /// <summary>
    /// One tournament setting of a series with the links it pays tickets to: the indexes in the
    /// series' links of the ticket-up and ticket-down settings, -1 for none.
    /// </summary>
    [Serializable]
    public class TTournamentSeriesLink : TBaseTransportObject
    {
        public TTournamentSetting setting;

        public int ticketUpLink = -1;

        public int ticketDownLink = -1;
    }
}
