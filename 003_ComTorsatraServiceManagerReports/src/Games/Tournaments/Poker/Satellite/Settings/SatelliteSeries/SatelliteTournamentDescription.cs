/*
 * Wraps a tournament setting for the ticket-up and ticket-down lists, whose text is the setting's
 * name followed by its total cost in its wallet and pocket, formatted with the given provider.
 */
using System;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries
{
    /// <summary>
    /// An item of the ticket-up and ticket-down lists: a setting shown by its name and total cost.
    /// </summary>
    internal class SatelliteTournamentDescription
    {
        private readonly IFormatProvider formatProvider;

        public SatelliteTournamentDescription(BLBaseTournamentSetting tournamentSetting, IFormatProvider formatProvider)
        {
            TournamentSetting = tournamentSetting;
            this.formatProvider = formatProvider;
        }

        public BLBaseTournamentSetting TournamentSetting { get; }

        public override string ToString()
        {
            // Built on every call, so a changed name or cost shows the next time the text is read.
            var totalCost = new Money(TournamentSetting.TotalCost, TournamentSetting.WalletId, TournamentSetting.PocketType);
            return TournamentSetting.Name + ": " + totalCost.ToString(formatProvider);
        }
    }
}
