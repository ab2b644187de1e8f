/*
 * Maps jackpots between transport form and business-layer types, by jackpot kind. The constructor
 * turns a TJackpot into a Jackpot subclass exposed through Value, choosing the per-type converter
 * from the enum value that the session's jackpot type ids give for transport.jackpotType.
 * ConvertToTransport goes the other way and chooses the converter by the runtime type of the
 * business object. Both directions leave all field mapping to the per-type converters and throw
 * TorsatraException for a kind they do not list.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;
using Com.Torsatra.ServiceManager.TransportLayer;
using TransportJackpot = Com.Torsatra.ServiceManager.TransportLayer.TJackpot;
using TransportJackpotCasino = Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common.Transport.CasinoJackpotTransportConverter;
using TransportJackpotContest = Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common.Transport.ContestJackpotTransportConverter;
using TransportJackpotGold = Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common.Transport.GoldJackpotTransportConverter;
using TransportJackpotTournament = Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.Transport.TournamentJackpotTransportConverter;
using TransportJackpotBounty = Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.Transport.TransportConverter;
using TransportJackpotWindfall = Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common.Transport.WindfallJackpotTransportConverter;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Transport;

internal class JackpotTransportConverter
{
    public JackpotTransportConverter(TransportJackpot transport, IServer server)
    {
        // A new SessionContext is built for every conversion, used here only to reach the server
        // constants that hold the jackpot type ids.
        var context = new SessionContext(server);
        var typeEnumConverter = new JackpotTypeEnumConverter(context.Constants.JackpotTypeIds);
        // transport.jackpotType is resolved through those constants, so the enum value depends on
        // the connected server's ids rather than on a fixed mapping.
        var type = typeEnumConverter.CreateEnum(transport.jackpotType);
        switch (type)
        {
            case JackpotType.BadBeatJackpot:
                Value = BadBeatJackpotTransportConverter.CreateBadBeatJackpot(transport, server);
                break;
            case JackpotType.CasinoJackpot:
                Value = TransportJackpotCasino.CreateCasinoJackpot(transport, server);
                break;
            case JackpotType.ContestJackpotV2:
                Value = TransportJackpotContest.CreateContestJackpot(transport, server);
                break;
            case JackpotType.TournamentJackpot:
                Value = TransportJackpotTournament.CreateTournamentJackpot(transport, server);
                break;
            case JackpotType.WindfallJackpot:
                Value = TransportJackpotWindfall.CreateWindfallJackpot(transport, server);
                break;
            case JackpotType.GoldJackpot:
                Value = TransportJackpotGold.CreateGoldJackpot(transport, server);
                break;
            // Any other enum value throws, so a constructed instance has always passed through one
            // of the cases above.
            default:
                throw new TorsatraException($"Unsupported jackpot type: {type}");
        }
    }

    /// <summary>
    /// Set only in the constructor; it holds the business-layer jackpot built by the matching
    /// converter.
    /// </summary>
    public Jackpot Value { get; }

    /// <summary>
    /// A null jackpot matches no type pattern and reaches default, where GetType() throws
    /// NullReferenceException instead of TorsatraException.
    /// </summary>
    public static TransportJackpot ConvertToTransport(Jackpot jackpot, IServer server)
    {
        // Type patterns are tested top to bottom and the first match wins, so if one listed type
        // derived from another, the earlier case would take it. Bounty jackpots are handled here
        // by their own converter.
        switch (jackpot)
        {
            case BadBeatJackpot badBeatJackpot:
                return BadBeatJackpotTransportConverter.ConvertToTransport(badBeatJackpot, server);
            case BLJackpotSettings casinoJackpot:
                return TransportJackpotCasino.ConvertToTransport(casinoJackpot, server);
            case BLContestJackpot contestJackpot:
                return TransportJackpotContest.ConvertToTransport(contestJackpot, server);
            case TournamentJackpot tournamentJackpot:
                return TransportJackpotTournament.ConvertToTransport(tournamentJackpot, server);
            case BLWindfallJackpot windfallJackpot:
                return TransportJackpotWindfall.ConvertToTransport(windfallJackpot, server);
            case BountyJackpot bountyJackpot:
                return TransportJackpotBounty.ConvertToTransport(bountyJackpot, server);
            case BLGoldJackpot goldJackpot:
                return TransportJackpotGold.ConvertToTransport(goldJackpot, server);
            default:
                // The message carries the runtime type name, for example that of a Jackpot
                // subclass not listed above.
                throw new TorsatraException($"Unsupported jackpot type: {jackpot.GetType()}");
        }
    }
}
