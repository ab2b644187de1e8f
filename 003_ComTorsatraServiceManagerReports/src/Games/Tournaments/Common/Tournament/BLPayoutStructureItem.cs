/*
 * Holds one payout table a tournament setting can choose: its id, name, kind and editable flag. It
 * is built either from plain values or from a transport item, where the server id of the table's
 * kind is turned into a PayoutStructureType using the payout structure constants cached for that
 * server.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament
{
    /// <summary>
    /// A payout table a tournament setting can use: its id, name, kind and whether it may be edited.
    /// </summary>
    internal class BLPayoutStructureItem
    {
        public BLPayoutStructureItem(BLBaseGUID guid, string name, PayoutStructureType structureType, bool editable)
        {
            Guid = guid;
            Name = name;
            StructureType = structureType;
            Editable = editable;
        }

        public BLPayoutStructureItem(TPayoutStructureItem transport, IServer server)
            : this(TLConverter.GetBaseGUID(transport.guid), transport.name,
                new PayoutStructureTypeEnumConverter(SessionDataCache.Instance[server].Constants.PayoutStructureTypes)
                    .CreateEnum(TLConverter.GetBaseGUID(transport.structureType)),
                transport.editable)
        {
        }

        public BLBaseGUID Guid { get; }

        public string Name { get; }

        public PayoutStructureType StructureType { get; }

        public bool Editable { get; }
    }
}
