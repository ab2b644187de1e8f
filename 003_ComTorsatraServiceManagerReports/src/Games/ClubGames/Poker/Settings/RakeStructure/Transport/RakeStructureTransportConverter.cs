/*
 * Converts rake structures between the transport shape and the business shape. The transport holds
 * ranges and rake settings in two parallel arrays, where entry i of each belongs to the same row.
 * The business object holds one BLRakeSettings per row with both parts. Create goes from transport
 * to business, and the public ConvertToTransport goes back by splitting the rows into the two
 * arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure.Transport
{
    internal class RakeStructureTransportConverter
    {
        /// <summary>
        /// Value is computed once, here, from the transport.
        /// </summary>
        protected RakeStructureTransportConverter(TRakeStructure tRakeStructure, IServer server)
        {
            Value = Create(tRakeStructure);
        }

        public BLRakeStructure Value { get; }

        public static BLRakeStructure Create(TRakeStructure tRakeStructure)
        {
            var items = new List<BLRakeSettings>();
            int num = 0;

            // Rows follow the rakes array, and ranges[num] is read for every rake, so ranges needs
            // at least as many entries as rakes.
            foreach (TRakeSettings rake in tRakeStructure.rakes)
            {
                items.Add(CreateItem(tRakeStructure.ranges[num], rake));
                num++;
            }

            return new BLRakeStructure(tRakeStructure.name, items, TLConverter.GetBaseGUID(tRakeStructure.guid));
        }

        private static BLRakeSettings CreateItem(TIntRange tRange, TRakeSettings tRakeSettings)
        {
            // The range is wrapped in a BLIntRangeFilter with its from and to values, and each
            // money field goes through TLConverter.GetDecimal.
            return new BLRakeSettings(
                new BLIntRangeFilter(tRange.from, tRange.to, false),
                TLConverter.GetDecimal(tRakeSettings.rake),
                TLConverter.GetDecimal(tRakeSettings.perPot),
                TLConverter.GetDecimal(tRakeSettings.maxRake));
        }

        private static (TIntRange, TRakeSettings) ConvertToTransport(BLRakeSettings rakeSettings)
        {
            return (TLConverter.PrepareInRangeFilter(rakeSettings.Range), new TRakeSettings
            {
                rake = TLConverter.PrepareDecimal(rakeSettings.Rake),
                perPot = TLConverter.PrepareDecimal(rakeSettings.PerPot),
                maxRake = TLConverter.PrepareDecimal(rakeSettings.MaxRake)
            });
        }

        public static TRakeStructure ConvertToTransport(BLRakeStructure rakeStructure)
        {
            var items = rakeStructure.Items.Select(ConvertToTransport).ToList();

            var rakes = new List<TRakeSettings>();
            var ranges = new List<TIntRange>();
            int num = 0;

            // Example: rows with ranges 2–4 and 5–9 give ranges [2–4, 5–9] and rakes [first,
            // second], which keeps the index pairing that Create reads back.
            foreach ((TIntRange tRange, TRakeSettings tRakeSettings) item in items)
            {
                rakes.Add(item.tRakeSettings);
                ranges.Add(item.tRange);
                num++;
            }

            return new TRakeStructure
            {
                guid = TLConverter.PrepareGuid(rakeStructure.Id), 
                name = rakeStructure.Name, 
                ranges = ranges.ToArray(), 
                rakes = rakes.ToArray()
            };
        }
    }
}
