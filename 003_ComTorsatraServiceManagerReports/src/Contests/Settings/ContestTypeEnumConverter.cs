using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// Maps the contest types to the server's ids and back; an id this client does not know is
    /// the Unknown type.
    /// </summary>
    internal class ContestTypeEnumConverter : GuidEnumConverter<ContestType>
    {
        private readonly BLContestTypeIds ids;

        public ContestTypeEnumConverter(BLContestTypeIds ids) : base(new Dictionary<ContestType, BLBaseGUID>
        {
            { ContestType.CashDrop, ids.CashDrop },
            { ContestType.CashDropV2, ids.CashDropV2 },
            { ContestType.Lottery, ids.Lottery },
            { ContestType.Tlt, ids.Tlt },
            { ContestType.Hcl, ids.Hcl },
            { ContestType.Scl, ids.Scl },
            { ContestType.Activity, ids.Activity },
            { ContestType.MissionBased, ids.MissionBased }
        })
        {
            this.ids = ids;
        }

        /// <summary>
        /// The type of the id; Unknown for an id of no known type.
        /// </summary>
        public ContestType CreateEnumOrUnknown(BLBaseGUID id)
        {
            var known = new[] { ids.CashDrop, ids.CashDropV2, ids.Lottery, ids.Tlt, ids.Hcl, ids.Scl, ids.Activity, ids.MissionBased };
            return known.Any(knownId => Equals(knownId, id)) ? CreateEnum(id) : ContestType.Unknown;
        }
    }
}
