using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Transport
{
    /// <summary>
    /// Converts one kind of mission, whatever its type, to and from the server transport.
    /// </summary>
    internal interface IMissionTransportConverter
    {
        Mission Create(TBaseMission transport, IServer server);

        TBaseMission CreateTransport(Mission mission, BLConstants constants);
    }

    /// <summary>
    /// Converts the fields every mission has (type, names, number, hits, points, pause, hidden and
    /// instant prize); each mission kind converts its own fields in CreateMission and
    /// CreateMissionTransport.
    /// </summary>
    internal abstract class MissionTransportConverter<TTransport, TMissionModel> : IMissionTransportConverter
        where TTransport : TBaseMission
        where TMissionModel : Mission
    {
        public Mission Create(TBaseMission transport, IServer server)
        {
            var typedTransport = (TTransport)transport;
            TMissionModel mission = CreateMission(typedTransport, SessionDataCache.Instance[server].Constants);
            mission.MissionNumber = transport.missionNumber;
            mission.MaxHitsPerParticipant = transport.maxHitsPerParticipant;
            mission.MissionPoints = transport.missionPoints?.GetDecimal() ?? 0m;
            mission.Paused = transport.paused;
            mission.Hidden = transport.hidden;
            mission.InstantPrize = transport.instantPrize.Create(server);
            ReadMission(typedTransport, mission);
            return mission;
        }

        public TBaseMission CreateTransport(Mission mission, BLConstants constants)
        {
            var typedMission = (TMissionModel)mission;
            TTransport transport = CreateMissionTransport(typedMission, constants);
            transport.missionType = new MissionTypesEnumConverter(constants.MissionTypes).CreateId(mission.MissionType).PrepareGuid();
            transport.names = mission.Names.Select(name => new TMissionName { languageCode = name.LanguageCode.Code, name = name.Name }).ToArray();
            transport.missionNumber = mission.MissionNumber;
            transport.maxHitsPerParticipant = mission.MaxHitsPerParticipant;
            transport.missionPoints = mission.MissionPoints.PrepareDecimal();
            transport.paused = mission.Paused;
            transport.hidden = mission.Hidden;
            transport.instantPrize = mission.InstantPrize.ConvertToTransport();
            WriteMission(typedMission, transport);
            return transport;
        }

        /// <summary>
        /// The names of the transport, one a language.
        /// </summary>
        protected IReadOnlyList<MissionName> GetMissionNames(TTransport transport)
        {
            return (transport.names ?? new TMissionName[0])
                .Select(name => new MissionName(new LanguageCode(name.languageCode), name.name))
                .ToList();
        }

        protected abstract TMissionModel CreateMission(TTransport transport, BLConstants constants);

        protected abstract TTransport CreateMissionTransport(TMissionModel mission, BLConstants constants);

        /// <summary>
        /// Reads the fields a group of mission kinds shares; nothing by default.
        /// </summary>
        protected virtual void ReadMission(TTransport transport, TMissionModel mission)
        {
        }

        /// <summary>
        /// Writes the fields a group of mission kinds shares; nothing by default.
        /// </summary>
        protected virtual void WriteMission(TMissionModel mission, TTransport transport)
        {
        }
    }
}
