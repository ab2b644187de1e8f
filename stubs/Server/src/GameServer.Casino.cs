// Stands in for the operator's game server: the casino (game session history, jackpots, chat
// advertisements, slot reservation and timeouts, remote and external games).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.TransportLayer;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        private const string JACKPOTS = "jackpots";

        private const string GAME_SESSIONS = "gameSessions";

        private const string BOT_SLOT_MACHINE_SESSIONS = "botSlotMachineSessions";

        private const string ADVERTISEMENTS = "advertisements";

        private const string SLOT_POOL_TIMEOUTS_SETTINGS = "slotPoolTimeoutsSettings";

        private const string REMOTE_GAMES = "remoteGames";

        private const string JACKPOT_STATUS_ACTIVE = "jackpot-status-active";

        private const string JACKPOT_STATUS_DISABLED = "jackpot-status-disabled";

        /// <summary>
        /// Jackpots are kept in "jackpots" as TJackpot rows with their status, face and money
        /// "movements" (adjustments, fees, winnings, house revenue, turnover) beside them; the jackpot
        /// list totals the movements over its reporting period. A jackpot whose row counts active
        /// table groups, opened tables, game sessions or tournament settings cannot be disabled. Game
        /// sessions are the rows of "gameSessions" (with the ids of their "players"), the simulator
        /// strategies' and bots' sessions of "botSlotMachineSessions" (by their "strategy" flag),
        /// advertisements of "advertisements", pool settings of
        /// "slotPoolTimeoutsSettings", remote and external games of "remoteGames" and the games'
        /// parameters wizards of "gameParametersWizards" (data/casino.json).
        /// </summary>
        private void AnswerCasino()
        {
            reports.Add(typeof(TGameSessionFilter), filter => ListGameSessions((TGameSessionFilter)filter));
            reports.Add(typeof(TBotSlotMachineSessionFilter), filter => ListBotSlotMachineSessions((TBotSlotMachineSessionFilter)filter));
            reports.Add(typeof(TJackpotsListFilter), filter => ListJackpots((TJackpotsListFilter)filter));
            reports.Add(typeof(TRemoteGamesListFilter), filter => ListRows<TRemoteGameSettings>(REMOTE_GAMES, "gameName", ((TRemoteGamesListFilter)filter).gameName));
            reports.Add(typeof(TAdvertisementsListFilter), filter => ListRows<TAdvertisement>(ADVERTISEMENTS, "text", ((TAdvertisementsListFilter)filter).text));
            methods.Add(MethodIdCM.GET_JACKPOT.Name, args => GetJackpot((TGuid)args[0]));
            methods.Add(MethodIdCM.SET_JACKPOT.Name, args => SetJackpot((TSetJackpotArgs)args[0]));
            methods.Add(MethodIdCM.SET_JACKPOT_STATUS.Name, args => SetJackpotStatus((TGuid)args[0], (bool)args[1]));
            methods.Add(MethodIdCM.SET_GOLD_JACKPOT_ADJUSTMENT.Name, args => AdjustJackpot((TSetGoldJackpotAdjustmentArgs)args[0]));
            methods.Add(MethodIdCM.CREATE_BAD_BEAT_JACKPOT.Name, args => CreateJackpot((TJackpot)args[0]));
            methods.Add(MethodIdCM.CREATE_BOUNTY_JACKPOT.Name, args => CreateJackpot((TJackpot)args[0]));
            methods.Add(MethodIdCM.CREATE_TOURNAMENT_JACKPOT.Name, args => CreateJackpot((TJackpot)args[0]));
            AnswerList<TBadBeatMinCombinationConfig>(MethodIdCM.GET_BAD_BEAT_MIN_COMBINATION_CONFIGS, "badBeatMinCombinationConfigs");
            AnswerList<TDefaultBjpSettings>(MethodIdCM.GET_DEFAULT_BOUNTY_JACKPOT_SETTINGS, "defaultBountyJackpotSettings");
            methods.Add(MethodIdCM.ANALYZE_JACKPOT_USAGES_IN_TOURNAMENTS.Name, args => AnalyzeJackpotUsages((TAnalyzeJackpotUsagesInTournamentsArgs)args[0]));
            dictionaryMethods.Add(DictionaryServiceMethodIdCM.GET_JACKPOT_NAME_LIST.Name, args => GetJackpotNames((TJackpotNameListFilter)args.FirstOrDefault()));
            dictionaryMethods.Add(DictionaryServiceMethodIdCM.GET_BOUNTY_JACKPOT_NAME_LIST.Name, args => GetBountyJackpotNames());
            methods.Add(MethodIdCM.GET_ADVERTISEMENTS.Name, args => GetAdvertisements());
            methods.Add(MethodIdCM.GET_ADVERTISEMENT_IMAGES.Name, args => GetAdvertisementImages((TGuid)args[0]));
            methods.Add(MethodIdCM.SET_ADVERTISEMENTS.Name, args => SetAdvertisements((TSetAdvertisementArgs)args[0]));
            AnswerGet<TSlotPoolTimeoutsSettings>(MethodIdCM.GET_SLOT_POOL_TIMEOUTS_SETTINGS, SLOT_POOL_TIMEOUTS_SETTINGS);
            AnswerSave<TSlotPoolTimeoutsSettings>(MethodIdCM.SET_SLOT_POOL_TIMEOUTS_SETTINGS, SLOT_POOL_TIMEOUTS_SETTINGS);
            AnswerGet<TRemoteGameSettings>(MethodIdCM.GET_REMOTE_GAME_SETTINGS, REMOTE_GAMES);
            AnswerGet<TRemoteGameSettings>(MethodIdCM.GET_EXTERNAL_REMOTE_GAME_SETTINGS, REMOTE_GAMES);
            methods.Add(MethodIdCM.SET_REMOTE_GAME_SETTINGS.Name, args => SetRemoteGame((TRemoteGameSettings)args[0], false));
            methods.Add(MethodIdCM.SET_EXTERNAL_REMOTE_GAME_SETTINGS.Name, args => SetRemoteGame((TRemoteGameSettings)args[0], true));
            methods.Add(MethodIdCM.ADD_REMOTE_ACTIVITY.Name, args => AddRemoteActivity((TRemoteActivityHistory)args[0]));
            methods.Add(MethodIdCM.GET_GAME_PARAMETERS_WIZARD.Name, args => GetGameParametersWizard((string)args[0]));
            methods.Add(MethodIdCM.SET_GAME_PARAMETERS_WIZARD.Name, args => SetGameParametersWizard((string)args[0], (TGameParametersWizard)args[1]));
        }

        /// <summary>
        /// The sessions of the filter's players, games and login (all when none is given) started and
        /// finished in its periods, and the one session of its session id.
        /// </summary>
        private IReadOnlyList<object> ListGameSessions(TGameSessionFilter filter)
        {
            var players = filter.players?.Select(player => player.value).ToList();
            var games = filter.gameNames?.Length > 0 ? filter.gameNames : null;
            return store.Rows(GAME_SESSIONS)
                        .Where(row => players == null || (row["players"] as JArray)?.Any(player => players.Contains((string)player["value"])) == true)
                        .Where(row => games == null || games.Contains((string)row["gameName"]))
                        .Where(row => DateInRange(row["startDate"]?.ToObject<DateTime?>(), filter.datePeriod) && DateInRange(row["endDate"]?.ToObject<DateTime?>(), filter.finishDatePeriod))
                        .Where(row => LoginMatches((string)row["playerLogin"], filter.login))
                        .Where(row => filter.gameSessionId == null || (string)row["guid"]?["value"] == filter.gameSessionId.value)
                        .Select(row => row.ToObject<TPlayerGameSession>())
                        .ToList<object>();
        }

        /// <summary>
        /// The sessions of the simulator strategies, or else of the bots, whose game name contains
        /// the filter's.
        /// </summary>
        private IReadOnlyList<object> ListBotSlotMachineSessions(TBotSlotMachineSessionFilter filter)
        {
            return store.Rows(BOT_SLOT_MACHINE_SESSIONS)
                        .Where(row => (bool)row["strategy"] == filter.strategies && HasText((string)row["gameName"], filter.gameName))
                        .Select(row => row.ToObject<TBotSlotMachineSession>())
                        .ToList<object>();
        }

        /// <summary>
        /// The jackpots whose name contains the filter's, in its wallets, types, statuses and faces,
        /// with their money over its reporting period.
        /// </summary>
        private IReadOnlyList<object> ListJackpots(TJackpotsListFilter filter)
        {
            return store.Rows(JACKPOTS)
                        .Where(row => HasText((string)row["name"], filter.name))
                        .Where(row => In(filter.wallets, row["moneyType"]) && In(filter.jackpotTypes, row["jackpotType"]) && In(filter.statuses, row["status"]))
                        .Where(row => filter.faceNames == null || filter.faceNames.Contains((string)row["face"]))
                        .Select(row => JackpotListItem(row, filter.reportingPeriod))
                        .ToList<object>();
        }

        /// <summary>
        /// The rows of the table whose field contains the text (all when no text is given),
        /// without their images.
        /// </summary>
        private IReadOnlyList<object> ListRows<T>(string table, string field, string text)
        {
            return store.Rows(table)
                        .Where(row => HasText((string)row[field], text))
                        .Select(row => (JObject)row.DeepClone())
                        .Select(row =>
                        {
                            row.Remove("image");
                            row.Remove("previewImage");
                            return (object)row.ToObject<T>();
                        })
                        .ToList<object>();
        }

        private static bool In(TGuid[] ids, JToken id)
        {
            return ids == null || ids.Any(item => item.value == (string)id?["value"]);
        }

        /// <summary>
        /// How a movement of each kind moves the jackpot's amount; house revenue and turnover do not.
        /// </summary>
        private static readonly Dictionary<string, int> MovementSigns = new Dictionary<string, int> { ["adjustments"] = 1, ["fees"] = 1, ["winnings"] = -1 };

        /// <summary>
        /// The jackpot's list row with the movements in the period totalled by kind: the closing
        /// amount is the current one less what moved it after the period, the opening one less what
        /// moved it in the period.
        /// </summary>
        private static TJackpotListItem JackpotListItem(JObject row, TDateTimeRange period)
        {
            var wallet = row["moneyType"]?.ToObject<TGuid>();
            var movements = (row["movements"] as JArray ?? new JArray()).ToList();
            var inPeriod = movements.Where(movement => DateInRange(movement["date"].ToObject<DateTime>(), period)).ToList();
            decimal Total(string kind) => inPeriod.Where(movement => (string)movement["kind"] == kind).Sum(movement => (decimal)movement["amount"]);
            decimal Change(IEnumerable<JToken> moved) => moved.Sum(movement => (decimal)movement["amount"] * (MovementSigns.TryGetValue((string)movement["kind"], out var sign) ? sign : 0));
            TMoney Money(decimal amount) => new TMoney { value = new TDecimal { value = amount.ToString(CultureInfo.InvariantCulture) }, walletType = wallet };
            var closing = CurrentAmount(row) - Change(movements.Where(movement => period?.to != null && movement["date"].ToObject<DateTime>() > period.to));
            // The row's settings are read by the store alone, which knows their kinds.
            return new TJackpotListItem
            {
                guid = row["guid"]?.ToObject<TGuid>(),
                name = (string)row["name"],
                face = (string)row["face"],
                jackpotType = row["jackpotType"]?.ToObject<TGuid>(),
                moneyType = row["moneyType"]?.ToObject<TGuid>(),
                status = row["status"]?.ToObject<TGuid>(),
                currentAmount = row["currentAmount"]?.ToObject<TMoney>(),
                openingBalance = Money(closing - Change(inPeriod)),
                closingBalance = Money(closing),
                adjustments = Money(Total("adjustments")),
                fees = Money(Total("fees")),
                winnings = Money(Total("winnings")),
                houseRevenue = Money(Total("houseRevenue")),
                totalTurnover = Money(Total("totalTurnover"))
            };
        }

        private static decimal CurrentAmount(JObject row)
        {
            return Number(row["currentAmount"]?["value"]?.ToObject<TDecimal>());
        }

        /// <summary>
        /// Keeps a movement of the kind (a TJackpotListItem total) of the jackpot's money, made now.
        /// </summary>
        private static void AddMovement(JObject row, string kind, decimal amount)
        {
            if (amount != 0m)
            {
                var movements = row["movements"] as JArray ?? (JArray)(row["movements"] = new JArray());
                movements.Add(new JObject { ["date"] = DateTime.Now, ["kind"] = kind, ["amount"] = amount });
            }
        }

        /// <summary>
        /// The kept jackpot; a windfall jackpot's settings carry the status of its poker windfall
        /// setting as the store holds it now.
        /// </summary>
        private ServerCallReply GetJackpot(TGuid guid)
        {
            var jackpot = store.Get<TJackpot>(JACKPOTS, guid);
            if (jackpot == null)
            {
                return Refuse("NOT_FOUND");
            }

            foreach (var windfall in (jackpot.settings ?? new TAbstractJackpotSettings[0]).OfType<TWindfallJackpotSettings>())
            {
                windfall.windfallStatus = store.Get<TPokerWindfallSettings>(WINDFALL_SETTINGS, windfall.windfallSettingsId)?.status;
            }

            return new ServerCallReply(new object[] { jackpot });
        }

        private JObject JackpotRow(TGuid guid)
        {
            return store.Rows(JACKPOTS).FirstOrDefault(row => (string)row["guid"]?["value"] == guid?.value);
        }

        /// <summary>
        /// Keeps the jackpot's new values; a changed current amount is kept as an adjustment. The
        /// list row comes back as the changed properties.
        /// </summary>
        private ServerCallReply SetJackpot(TSetJackpotArgs args)
        {
            var row = JackpotRow(args.jackpot.guid);
            if (row == null)
            {
                return Refuse("NOT_FOUND");
            }

            var before = CurrentAmount(row);
            Keep(args.jackpot, row);
            AddMovement(row, "adjustments", CurrentAmount(row) - before);
            return new ServerCallReply(changedObjects: new object[] { new ChangedPropertyContainer(JackpotListItem(row, null)) });
        }

        /// <summary>
        /// Puts what the jackpot sends into its kept row, and keeps what it leaves out or sends as
        /// null (the status, face and usage counts beside it too). Each settings sent goes over the
        /// last kept settings of its kind: those in force, or a gold jackpot's pending ones.
        /// </summary>
        private static void Keep(TJackpot jackpot, JObject row)
        {
            var merge = new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Ignore };
            var sent = JObject.FromObject(jackpot, new JsonSerializer { TypeNameHandling = TypeNameHandling.Auto });
            if (!(row["settings"] is JArray settings))
            {
                row["settings"] = settings = new JArray();
            }

            foreach (var item in (sent["settings"] as JArray ?? new JArray()).Children<JObject>())
            {
                var kept = settings.Children<JObject>().LastOrDefault(setting => (string)setting["$type"] == (string)item["$type"]);
                if (kept == null)
                {
                    settings.Add(item);
                }
                else
                {
                    kept.Merge(item, merge);
                }
            }

            sent.Remove("settings");
            row.Merge(sent, merge);
        }

        /// <summary>
        /// A new jackpot, active; its list row comes back as the changed object.
        /// </summary>
        private ServerCallReply CreateJackpot(TJackpot jackpot)
        {
            jackpot.guid = null;
            jackpot.currentAmount ??= jackpot.initialAmount;
            var stored = store.Save(JACKPOTS, jackpot);
            var row = JackpotRow(stored.guid);
            row["status"] = JObject.FromObject(new TGuid { value = JACKPOT_STATUS_ACTIVE });
            return new ServerCallReply(changedObjects: new object[] { JackpotListItem(row, null) });
        }

        /// <summary>
        /// Activates or disables the jackpot. Disabling a jackpot still in use is refused with
        /// CANNOT_DISABLE_JACKPOT, whose parameters count the uses.
        /// </summary>
        private ServerCallReply SetJackpotStatus(TGuid guid, bool enabled)
        {
            var row = JackpotRow(guid);
            if (row == null)
            {
                return Refuse("NOT_FOUND");
            }

            var uses = new[] { "activeTableGroups", "openedTables", "activeGameSessions", "openedTournamentSettings", "disabledTournamentSettings" };
            if (!enabled && uses.Any(use => (long?)row[use] > 0))
            {
                var parameters = uses.Select(use => new TLogicErrorParameter { name = use, value = ((long?)row[use] ?? 0).ToString(CultureInfo.InvariantCulture) }).ToArray();
                return new ServerCallReply(logicErrors: new[] { new TLogicError { code = "CANNOT_DISABLE_JACKPOT", parameters = parameters } });
            }

            row["status"] = JObject.FromObject(new TGuid { value = enabled ? JACKPOT_STATUS_ACTIVE : JACKPOT_STATUS_DISABLED });
            return new ServerCallReply(changedObjects: new object[] { new ChangedPropertyContainer(JackpotListItem(row, null)) });
        }

        /// <summary>
        /// Adds the amount (negative takes money away) to the jackpot's current amount, kept as an
        /// adjustment.
        /// </summary>
        private ServerCallReply AdjustJackpot(TSetGoldJackpotAdjustmentArgs args)
        {
            var row = JackpotRow(args.guid);
            if (row == null)
            {
                return Refuse("NOT_FOUND");
            }

            var current = row["currentAmount"]?.ToObject<TMoney>() ?? new TMoney { walletType = row["moneyType"]?.ToObject<TGuid>() };
            var amount = Number(current.value) + Number(args.amount?.value);
            current.value = new TDecimal { value = amount.ToString(CultureInfo.InvariantCulture) };
            row["currentAmount"] = JObject.FromObject(current);
            AddMovement(row, "adjustments", Number(args.amount?.value));
            return new ServerCallReply(changedObjects: new object[] { JackpotListItem(row, null) });
        }

        private static decimal Number(TDecimal value)
        {
            return DecimalOf(value) ?? 0m;
        }

        /// <summary>
        /// The tournament types (the jackpot row's "tournamentTypes") whose settings use the jackpot.
        /// </summary>
        private ServerCallReply AnalyzeJackpotUsages(TAnalyzeJackpotUsagesInTournamentsArgs args)
        {
            var types = JackpotRow(args.jackpotGuid)?["tournamentTypes"]?.ToObject<TGuid[]>() ?? new TGuid[0];
            return new ServerCallReply(new object[] { new TJackpotUsagesInTournaments { tournamentTypes = types } });
        }

        /// <summary>
        /// The jackpots the filter names (by id, types, statuses, the bad beat settings' game types,
        /// and a wallet of a currency or not), as items with their type and status.
        /// </summary>
        private ServerCallReply GetJackpotNames(TJackpotNameListFilter filter)
        {
            bool CashWallet(JToken wallet) => store.Rows("walletTypes").Any(type => (string)type["guid"]?["value"] == (string)wallet?["value"] && type["currency"] is JObject);
            var items = store.Rows(JACKPOTS)
                             .Where(row => filter?.guid == null || (string)row["guid"]?["value"] == filter.guid.value)
                             .Where(row => In(filter?.jackpotTypes, row["jackpotType"]) && In(filter?.statuses, row["status"]))
                             .Where(row => In(filter?.bbjGameTypes, row["settings"]?.FirstOrDefault()?["gameType"]))
                             .Where(row => filter?.cashWallet == null || CashWallet(row["moneyType"]) == filter.cashWallet)
                             .Select(row => new TJackpotItem
                             {
                                 guid = row["guid"].ToObject<TGuid>(),
                                 name = (string)row["name"],
                                 status = row["status"]?.ToObject<TGuid>(),
                                 type = row["jackpotType"]?.ToObject<TGuid>()
                             })
                             .ToList<object>();
            return new ServerCallReply(items);
        }

        private ServerCallReply GetBountyJackpotNames()
        {
            var items = store.List<TJackpot>(JACKPOTS, null)
                             .Select(jackpot => new { jackpot, settings = jackpot.settings?.OfType<TBountyJackpotSettings>().FirstOrDefault() })
                             .Where(item => item.settings != null)
                             .Select(item => new TBountyJackpotItem { guid = item.jackpot.guid, name = item.jackpot.name, prizesByBuyIn = item.settings.prizesByBuyIn })
                             .ToList<object>();
            return new ServerCallReply(items);
        }

        /// <summary>
        /// The advertisements without their images, which are asked for one by one.
        /// </summary>
        private ServerCallReply GetAdvertisements()
        {
            var advertisements = store.List<TAdvertisement>(ADVERTISEMENTS, null).ToList();
            foreach (var advertisement in advertisements)
            {
                advertisement.image = null;
                advertisement.previewImage = null;
            }

            return new ServerCallReply(advertisements.ToList<object>());
        }

        private ServerCallReply GetAdvertisementImages(TGuid guid)
        {
            var advertisement = store.Get<TAdvertisement>(ADVERTISEMENTS, guid);
            return advertisement == null
                ? Refuse("NOT_FOUND")
                : new ServerCallReply(new object[] { new TAdvertisementImages { guid = guid, image = advertisement.image, previewImage = advertisement.previewImage } });
        }

        /// <summary>
        /// Keeps the list as sent: advertisements left out are removed, new ones added; one whose
        /// images did not change keeps its stored images.
        /// </summary>
        private ServerCallReply SetAdvertisements(TSetAdvertisementArgs args)
        {
            var sent = args.advertisements ?? new TAdvertisement[0];
            var kept = store.List<TAdvertisement>(ADVERTISEMENTS, null).ToDictionary(item => item.guid.value);
            foreach (var removed in kept.Values.Where(item => sent.All(advertisement => advertisement.guid?.value != item.guid.value)))
            {
                store.Delete(ADVERTISEMENTS, removed.guid);
            }

            var saved = new List<object>();
            foreach (var advertisement in sent)
            {
                if (!advertisement.imagesChanged && advertisement.guid != null && kept.TryGetValue(advertisement.guid.value, out var old))
                {
                    advertisement.image = old.image;
                    advertisement.previewImage = old.previewImage;
                }

                advertisement.imagesChanged = false;
                saved.Add(store.Save(ADVERTISEMENTS, advertisement));
            }

            return new ServerCallReply(changedObjects: saved);
        }

        /// <summary>
        /// Keeps a player's remote activity in "remoteActivities"; refuses a player or a remote
        /// system the store does not know.
        /// </summary>
        private ServerCallReply AddRemoteActivity(TRemoteActivityHistory activity)
        {
            if (activity.player?.guid == null || store.Get<TPlayer>("players", activity.player.guid) == null)
            {
                return Refuse("PLAYER_NOT_FOUND");
            }

            if (activity.system?.guid == null || store.Get<TRemoteSystem>("remoteSystems", activity.system.guid) == null)
            {
                return Refuse("REMOTE_SYSTEM_NOT_FOUND");
            }

            return new ServerCallReply(changedObjects: new object[] { store.Save("remoteActivities", activity) });
        }

        /// <summary>
        /// Keeps a remote game's image (when one is sent), enabled flag and casino player options (when
        /// they are sent, with the payout percents the server allows), or an external game whole (a
        /// new one when it has no guid).
        /// </summary>
        private ServerCallReply SetRemoteGame(TRemoteGameSettings settings, bool external)
        {
            var kept = settings.guid == null ? null : store.Get<TRemoteGameSettings>(REMOTE_GAMES, settings.guid);
            if (!external)
            {
                if (kept == null)
                {
                    return Refuse("NOT_FOUND");
                }

                kept.enable = settings.enable;
                kept.image = settings.image ?? kept.image;
                if (settings.casinoParameters != null)
                {
                    settings.casinoParameters.availablePayoutPercents = kept.casinoParameters?.availablePayoutPercents;
                    kept.casinoParameters = settings.casinoParameters;
                }

                return new ServerCallReply(changedObjects: new object[] { store.Save(REMOTE_GAMES, kept) });
            }

            settings.image ??= kept?.image;
            return new ServerCallReply(changedObjects: new object[] { store.Save(REMOTE_GAMES, settings) });
        }

        /// <summary>
        /// The wizard of the named game from "gameParametersWizards": its game math, autocontrol and
        /// comfortable play as kept, and its jackpots read from "jackpots" by the ids the row lists.
        /// </summary>
        private ServerCallReply GetGameParametersWizard(string gameName)
        {
            var row = GameParametersWizardRow(gameName);
            if (row == null)
            {
                return Refuse("NOT_FOUND");
            }

            var jackpots = row["jackpots"];
            return new ServerCallReply(new object[]
            {
                new TGameParametersWizard
                {
                    gameMath = row["gameMath"]?.ToObject<TCasinoGameMath>(),
                    autocontrol = row["autocontrol"]?.ToObject<TAutocontrol>(),
                    comfortablePlay = row["comfortablePlay"]?.ToObject<TComfortablePlay>(),
                    jackpots = jackpots == null ? null : new TJackpots
                    {
                        jackpots = jackpots["jackpotIds"].ToObject<TGuid[]>().Select(id => store.Get<TJackpot>(JACKPOTS, id)).ToArray(),
                        jackpotsPercent = (double)jackpots["jackpotsPercent"]
                    }
                }
            });
        }

        /// <summary>
        /// Keeps the sections sent; of the game math only the payout percent and whether it is used
        /// are sent, the rest (what the game supports, the allowed payout percents) stays the
        /// server's. Each jackpot sent is saved as SET_JACKPOT saves it. The kept wizard comes back.
        /// </summary>
        private ServerCallReply SetGameParametersWizard(string gameName, TGameParametersWizard wizard)
        {
            var row = GameParametersWizardRow(gameName);
            if (row == null)
            {
                return Refuse("NOT_FOUND");
            }

            if (wizard.gameMath != null)
            {
                var gameMath = (JObject)(row["gameMath"] ??= new JObject());
                gameMath["payoutPercent"] = wizard.gameMath.payoutPercent;
                gameMath["usePayoutPercent"] = wizard.gameMath.usePayoutPercent;
            }

            if (wizard.autocontrol != null)
            {
                row["autocontrol"] = JObject.FromObject(wizard.autocontrol);
            }

            if (wizard.comfortablePlay != null)
            {
                row["comfortablePlay"] = JObject.FromObject(wizard.comfortablePlay);
            }

            if (wizard.jackpots != null && row["jackpots"] != null)
            {
                foreach (var jackpot in wizard.jackpots.jackpots ?? new TJackpot[0])
                {
                    var reply = SetJackpot(new TSetJackpotArgs { jackpot = jackpot });
                    if (reply.LogicErrors?.Count > 0)
                    {
                        return reply;
                    }
                }

                row["jackpots"]["jackpotsPercent"] = wizard.jackpots.jackpotsPercent;
            }

            return GetGameParametersWizard(gameName);
        }

        private JObject GameParametersWizardRow(string gameName)
        {
            return store.Rows("gameParametersWizards").FirstOrDefault(row => (string)row["gameName"] == gameName);
        }
    }
}
