using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// Maps the values of a client enum to the server's ids of them and back.
    /// </summary>
    public class GuidEnumConverter<T> where T : struct, Enum
    {
        private readonly IDictionary<T, BLBaseGUID> ids;

        public GuidEnumConverter(IDictionary<T, BLBaseGUID> ids)
        {
            this.ids = ids;
        }

        public GuidEnumConverter(IReadOnlyDictionary<T, BLBaseGUID> ids)
            : this((IDictionary<T, BLBaseGUID>)ids.ToDictionary(pair => pair.Key, pair => pair.Value))
        {
        }

        /// <summary>
        /// A dictionary is both kinds of map; this takes it as it is.
        /// </summary>
        public GuidEnumConverter(Dictionary<T, BLBaseGUID> ids)
            : this((IDictionary<T, BLBaseGUID>)ids)
        {
        }

        /// <summary>
        /// The value with the given id; throws ArgumentOutOfRangeException for an id not in the map.
        /// </summary>
        public T CreateEnum(BLBaseGUID id)
        {
            foreach (KeyValuePair<T, BLBaseGUID> pair in ids.Where(pair => Equals(pair.Value, id)))
            {
                return pair.Key;
            }

            throw new ArgumentOutOfRangeException(nameof(id), $"Unknown id {id?.Value} of {typeof(T).Name}");
        }

        /// <summary>
        /// The value with the id of the transport; throws as CreateEnum(BLBaseGUID) does.
        /// </summary>
        public T CreateEnum(TGuid id)
        {
            return CreateEnum(id.GetBaseGUID());
        }

        /// <summary>
        /// The values with the given ids, in their order.
        /// </summary>
        public List<T> CreateEnumList(IEnumerable<TGuid> ids)
        {
            return ids == null ? new List<T>() : ids.Select(CreateEnum).ToList();
        }

        /// <summary>
        /// The names of the server's dictionary keyed by the values; values whose id the
        /// dictionary lacks are left out.
        /// </summary>
        public Dictionary<T, string> ConvertDictionary(IReadOnlyDictionary<BLBaseGUID, string> dictionary)
        {
            return ids.Where(pair => pair.Value != null && dictionary.ContainsKey(pair.Value))
                .ToDictionary(pair => pair.Key, pair => dictionary[pair.Value]);
        }

        /// <summary>
        /// The server's id of the value.
        /// </summary>
        public BLBaseGUID CreateId(T value)
        {
            return ids[value];
        }
    }
}
