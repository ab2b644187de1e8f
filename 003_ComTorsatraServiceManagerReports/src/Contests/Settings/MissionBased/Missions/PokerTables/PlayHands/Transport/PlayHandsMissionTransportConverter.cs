/*
 * Maps each play-hands setting one to one between the server's TPlayHandsMission and the
 * PlayHandsMission model, in both directions, for the generic MissionTransportConverter base to
 * call. Names come through the base's GetMissionNames and the hands number goes into the
 * constructor; the rest are settable flags. The only pair whose names differ is onlyRakedHands on
 * the transport and MustBeRaked in the model.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.PlayHands.Transport
{
    /// <summary>
    /// Converts play-hands missions to and from the server transport format.
    /// </summary>
    internal class PlayHandsMissionTransportConverter : MissionTransportConverter<TPlayHandsMission, PlayHandsMission>
    {
        /// <summary>
        /// Builds the model from the transport. The tables filter guid becomes the filter rule id
        /// through TLConverterBase.GetBaseGUID.
        /// </summary>
        protected override PlayHandsMission CreateMission(TPlayHandsMission transport, BLConstants constants)
        {
            return new PlayHandsMission(GetMissionNames(transport), transport.handsNumber)
            {
                InSingleEvent = transport.inSingleEvent,
                HandsMustBeWinInRow = transport.handsMustBeWinInRow,
                PlayerMustPlaceBet = transport.playerMustPlaceBet,
                PlayerMustPlaceBetOnAllStreets = transport.playerMustPlaceBetOnAllStreets,
                PlayerMustShowdown = transport.playerMustShowdown,
                PlayerMustWin = transport.playerMustWin,
                MustBeRaked = transport.onlyRakedHands,
                MinThreeActivePlayers = transport.minThreeActivePlayers,
                TablesFilterRuleId = TLConverterBase.GetBaseGUID(transport.tablesFilter)
            };
        }

        /// <summary>
        /// The reverse of CreateMission: every field written here must match one read there, or a
        /// save followed by a reload loses it. The filter rule id goes back as a transport guid
        /// through TLConverter.PrepareGuid.
        /// </summary>
        protected override TPlayHandsMission CreateMissionTransport(PlayHandsMission mission, BLConstants constants)
        {
            return new TPlayHandsMission
            {
                handsNumber = mission.HandsNumber,
                inSingleEvent = mission.InSingleEvent,
                handsMustBeWinInRow = mission.HandsMustBeWinInRow,
                playerMustPlaceBet = mission.PlayerMustPlaceBet,
                playerMustPlaceBetOnAllStreets = mission.PlayerMustPlaceBetOnAllStreets,
                playerMustShowdown = mission.PlayerMustShowdown,
                playerMustWin = mission.PlayerMustWin,
                onlyRakedHands = mission.MustBeRaked,
                minThreeActivePlayers = mission.MinThreeActivePlayers,
                tablesFilter = TLConverter.PrepareGuid(mission.TablesFilterRuleId)
            };
        }
    }
}
