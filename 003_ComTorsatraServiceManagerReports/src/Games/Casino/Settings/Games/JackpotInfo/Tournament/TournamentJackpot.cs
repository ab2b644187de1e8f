/*
 * A tournament jackpot made of general settings and tournament-specific settings.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;

public class TournamentJackpot : Jackpot
{
    /// <summary>
    /// Used for a new jackpot: no id is passed to the base, and both parts get their default
    /// values.
    /// </summary>
    public TournamentJackpot(SessionContext context) : base()
    {
        GeneralSettings = new GeneralJackpotSettings(null, context);
        TournamentSettings = new TournamentJackpotSettings(context);
    }

    /// <summary>
    /// Used for loaded or edited jackpots. The id may be null, as the create view model passes, but
    /// both settings objects are required.
    /// </summary>
    public TournamentJackpot(BLBaseGUID id, GeneralJackpotSettings generalSettings,
        TournamentJackpotSettings tournamentSettings) : base(id)
    {
        GeneralSettings = generalSettings ?? throw new ArgumentNullException(nameof(generalSettings));
        TournamentSettings = tournamentSettings ?? throw new ArgumentNullException(nameof(tournamentSettings));
    }

    public GeneralJackpotSettings GeneralSettings { get; }
    public TournamentJackpotSettings TournamentSettings { get; }
}
