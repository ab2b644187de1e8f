// Stands in for the operator's game server: the session data it sends after a login.
using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.TransportLayer;

using Newtonsoft.Json.Linq;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        /// <summary>
        /// Answers GET_SESSION_DATA from the store: the constants (rows of group, name and guid),
        /// the options, languages, countries, wallet types with their currencies' codes, time zones,
        /// sites with their domains, the accounting config, the statistics groups and the
        /// dictionaries of the data file.
        /// </summary>
        private Func<object[], ServerCallReply> AnswerSessionData(JObject data)
        {
            var dictionaryIds = (data["dictionaries"] as JObject)?.Properties().Select(dictionary => dictionary.Name).ToList() ?? new List<string>();
            return args =>
            {
                var currencies = store.Rows("currencies").ToDictionary(row => (string)row["guid"]["value"], row => (string)row["code"]);
                var sessionData = new TSessionData
                {
                    constants = Constants().ToObject<TConstants>(),
                    options = store.Rows("options").FirstOrDefault()?.ToObject<TServerOptions>(),
                    languages = store.Rows("languages").Select(row => row.ToObject<TLanguage>()).ToArray(),
                    countries = store.Rows("countries").Select(row => row.ToObject<TEntityItem>()).ToArray(),
                    walletTypes = store.Rows("walletTypes").Select(row =>
                    {
                        var walletType = row.ToObject<TWalletType>();
                        var currency = (string)(row["currency"] as JObject)?["value"];
                        walletType.currencyCode = currency != null && currencies.TryGetValue(currency, out var code) ? code : null;
                        return walletType;
                    }).ToArray(),
                    timeZoneIds = store.Rows("timeZones").Select(row => (string)row["id"]).ToArray(),
                    faces = store.Rows("sites").Select(row => row.ToObject<TFace>()).ToArray(),
                    accCoarseningConfig = store.Rows("accCoarseningConfig").FirstOrDefault()?.ToObject<TAccCoarseningConfig>(),
                    sessionStatisticsFilterGroups = store.Rows("sessionStatisticsGroups").Select(row => row.ToObject<TSessionStatisticsFilterGroup>()).ToArray(),
                    newsTypes = store.Rows("newsTypes").Select(row => row.ToObject<TNewsType>()).ToArray(),
                    newsParameters = store.Rows("newsParameters").Select(row => row.ToObject<TNewsTextParameter>()).ToArray(),
                    quickSeatCategories = store.Rows("quickSeatCategories").Select(row => row.ToObject<TQuickSeatCategory>()).ToArray(),
                    gamesConfig = new TGamesConfig
                    {
                        pokerGameTypes = store.Rows("pokerGameTypes").Select(row => row.ToObject<TEntityItem>()).ToArray(),
                        bbjGameTypes = store.Rows("bbjGameTypes").Select(row => row.ToObject<TEntityItem>()).ToArray(),
                        casinoGames = store.Rows("casinoGames").Select(row => row.ToObject<TCasinoGame>()).ToArray(),
                        clubGames = store.Rows("clubGames").Select(row => row.ToObject<TClubGame>()).ToArray()
                    },
                    gameParametersWizardConfigs = store.Rows("gameParametersWizardConfigs").Select(row => row.ToObject<TGameParametersWizardConfig>()).ToArray(),
                    remoteSystems = store.Rows("remoteSystems").Select(row => row.ToObject<TRemoteSystem>()).ToArray(),
                    dictionaries = dictionaryIds.Select(id => new TDictionary
                    {
                        id = id,
                        items = store.Rows(id).Select(row => row.ToObject<TEntityItem>()).ToArray()
                    }).ToArray()
                };
                return new ServerCallReply(new object[] { sessionData });
            };
        }

        /// <summary>
        /// The "constants" rows as groups of named guids, with the field masks of "expValCheck".
        /// </summary>
        private JObject Constants()
        {
            var constants = new JObject();
            foreach (var row in store.Rows("constants"))
            {
                var group = (string)row["group"];
                if (!(constants[group] is JObject members))
                {
                    members = new JObject();
                    constants[group] = members;
                }

                members[(string)row["name"]] = row["guid"].DeepClone();
            }

            constants["expValCheck"] = new JArray(store.Rows("expValCheck"));
            return constants;
        }
    }
}
