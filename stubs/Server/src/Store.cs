// Stands in for the operator's game server: its database, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Com.Torsatra.ServiceManager.TransportLayer;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    /// <summary>
    /// Named tables of rows, held as JSON objects: those of the data file, and every transport the
    /// clients save, with its concrete type recorded. Rows are copied in and out, so a client never
    /// holds the stored row itself.
    /// </summary>
    public class Store
    {
        private static readonly JsonSerializer Serializer = new JsonSerializer { TypeNameHandling = TypeNameHandling.Auto };

        private readonly Dictionary<string, List<JObject>> tables = new Dictionary<string, List<JObject>>();

        /// <summary>
        /// Takes each array of the data file as a table, and each array under "dictionaries" as a
        /// table named by its dictionary id.
        /// </summary>
        public Store(JObject data)
        {
            foreach (var property in data.Properties())
            {
                if (property.Value is JArray rows)
                {
                    tables[property.Name] = rows.Children<JObject>().ToList();
                }
            }

            if (data["dictionaries"] is JObject dictionaries)
            {
                foreach (var dictionary in dictionaries.Properties())
                {
                    tables[dictionary.Name] = dictionary.Value.Children<JObject>().ToList();
                }
            }
        }

        /// <summary>
        /// The rows of a table, in the order they were stored; empty for a table never written.
        /// </summary>
        public IReadOnlyList<JObject> Rows(string table)
        {
            return tables.TryGetValue(table, out var rows) ? rows : new List<JObject>();
        }

        /// <summary>
        /// Stores the transport in place of the row with its guid, or as a new row; a transport with a
        /// null guid gets a new one. Returns the stored row as a new transport.
        /// </summary>
        public T Save<T>(string table, T transport) where T : TBaseTransportObject
        {
            var row = ToRow(transport);
            if (row["guid"] == null || row["guid"].Type == JTokenType.Null)
            {
                row["guid"] = JObject.FromObject(new TGuid { value = Guid.NewGuid().ToString() });
            }

            if (!tables.TryGetValue(table, out var rows))
            {
                rows = new List<JObject>();
                tables.Add(table, rows);
            }

            var index = rows.FindIndex(r => SameGuid(r, GuidOf(row)));
            if (index < 0)
            {
                rows.Add(row);
            }
            else
            {
                rows[index] = row;
            }

            return FromRow<T>(row);
        }

        /// <summary>
        /// The row with the guid, or null.
        /// </summary>
        public T Get<T>(string table, TGuid guid) where T : TBaseTransportObject
        {
            var row = Rows(table).FirstOrDefault(r => SameGuid(r, guid?.value));
            return row == null ? null : FromRow<T>(row);
        }

        /// <summary>
        /// Removes the row with the guid; false when there is none.
        /// </summary>
        public bool Delete(string table, TGuid guid)
        {
            return tables.TryGetValue(table, out var rows) && rows.RemoveAll(r => SameGuid(r, guid?.value)) > 0;
        }

        /// <summary>
        /// The rows that match every field of the filter that is set and that the rows have too: a
        /// text matches a row's text that contains it (any case), a list matches a row's value, or
        /// any of its values, found in it (an empty list leaves the field out), anything else must
        /// equal. Filter fields the rows lack, such as paging, are left out.
        /// </summary>
        public IReadOnlyList<T> List<T>(string table, object filter) where T : TBaseTransportObject
        {
            var conditions = filter == null
                ? new List<KeyValuePair<string, JToken>>()
                : Fields(filter).Where(field => field.Value != null)
                                .Select(field => new KeyValuePair<string, JToken>(field.Key, JToken.FromObject(field.Value)))
                                .ToList();

            return Rows(table).Where(row => conditions.All(condition => Matches(row[condition.Key], condition.Value)))
                              .Select(FromRow<T>)
                              .ToList();
        }

        private static IEnumerable<KeyValuePair<string, object>> Fields(object filter)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            var type = filter.GetType();
            return type.GetFields(flags).Select(f => new KeyValuePair<string, object>(f.Name, f.GetValue(filter)))
                       .Concat(type.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0)
                                   .Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(filter))));
        }

        private static bool Matches(JToken rowValue, JToken condition)
        {
            if (rowValue == null)
            {
                return true;
            }

            if (condition is JArray any)
            {
                IEnumerable<JToken> values = rowValue is JArray rowValues ? rowValues.Children() : new[] { rowValue };
                return !any.HasValues || values.Any(value => any.Any(item => JToken.DeepEquals(value, item)));
            }

            if (condition.Type == JTokenType.String)
            {
                return rowValue.Type == JTokenType.String
                       && ((string)rowValue).IndexOf((string)condition, StringComparison.OrdinalIgnoreCase) >= 0;
            }

            return JToken.DeepEquals(rowValue, condition);
        }

        private static JObject ToRow(object transport)
        {
            using (var writer = new JTokenWriter())
            {
                Serializer.Serialize(writer, transport, typeof(object));
                return (JObject)writer.Token;
            }
        }

        private static T FromRow<T>(JObject row)
        {
            return row.ToObject<T>(Serializer);
        }

        private static string GuidOf(JObject row) => (string)row["guid"]?["value"];

        private static bool SameGuid(JObject row, string guid) => guid != null && GuidOf(row) == guid;
    }
}
