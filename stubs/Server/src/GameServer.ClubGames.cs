// Stands in for the operator's game server: the poker settings of the club games (rake structures,
// table group status, the common game config, the quick seat blocks and category configs) and the
// game clients' appearance.
using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.TransportLayer;

using Newtonsoft.Json.Linq;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        private const string RAKE_STRUCTURES = "rakeStructures";

        private const string POKER_TABLE_GROUPS = "pokerTableGroups";

        private const string COMMON_GAME_CONFIG = "commonGameConfig";

        private const string POKER_TABLES = "pokerTables";

        private const string POKER_PRIVATE_TABLES_SETTINGS = "pokerPrivateTablesSettings";

        private const string QUICK_SEAT_BLOCKS = "quickSeatBlocks";

        private const string QUICK_SEAT_CATEGORY_CONFIGS = "quickSeatCategoryConfigs";

        private const string QUICK_SEAT_BLOCK_TYPE_DESCRIPTIONS = "quickSeatBlockTypeDescriptions";

        private const string GAME_CLIENTS_APPEARANCE = "gameClientsAppearance";

        /// <summary>
        /// Rake structures are kept in "rakeStructures"; a structure is used (active) while a table
        /// group of "pokerTableGroups" names it as its settings' rakeStructureId. The common game
        /// config is the row of "commonGameConfig" (data/clubgames.json), its default animation files
        /// are served from the server URL's storage/ (stubs/Updates/storage).
        /// </summary>
        private void AnswerClubGames()
        {
            dictionaryMethods.Add(DictionaryServiceMethodIdCM.GET_RAKE_STRUCTURE_ITEMS.Name, GetRakeStructureItems);
            AnswerGet<TRakeStructure>(MethodIdCM.GET_RAKE_STRUCTURE, RAKE_STRUCTURES);
            methods.Add(MethodIdCM.CREATE_RAKE_STRUCTURE.Name, args => SaveRakeStructure((TRakeStructure)args[0], true));
            methods.Add(MethodIdCM.UPDATE_RAKE_STRUCTURE.Name, args => SaveRakeStructure((TRakeStructure)args[0], false));
            reports.Add(typeof(TRakeStructureFilter), filter => ListRakeStructures((TRakeStructureFilter)filter));
            methods.Add(MethodIdCM.SET_POKER_TABLE_GROUP_STATUS.Name, args => SetPokerTableGroupStatus((TSetPokerTableGroupStatusArgs)args[0]));
            reports.Add(typeof(TPokerTableGroupFilter), filter => ListPokerTableGroups((TPokerTableGroupFilter)filter));
            reports.Add(typeof(TPokerTableFilter), filter => ListPokerTables((TPokerTableFilter)filter));
            AddReport<TPokerPrivateTablesSettingFilter, TPokerPrivateTablesSetting>(POKER_PRIVATE_TABLES_SETTINGS);
            methods.Add(MethodIdCM.GET_COMMON_GAME_CONFIG.Name, args => GetCommonGameConfig());
            methods.Add(MethodIdCM.SET_COMMON_GAME_CONFIG.Name, args => SetCommonGameConfig((TCommonGameConfig)args[0]));
            reports.Add(typeof(TQuickSeatBlockFilter), filter => ListQuickSeatBlocks((TQuickSeatBlockFilter)filter));
            methods.Add(MethodIdCM.SET_QUICK_SEAT_BLOCKS_STATUS.Name, args => SetQuickSeatBlocksStatus((TSetQuickSeatBlocksStatusArgs)args[0]));
            methods.Add(MethodIdCM.DELETE_QUICK_SEAT_BLOCK.Name, args => DeleteQuickSeatBlock((TGuid)args[0]));
            AnswerGet<TQuickSeatCategoryConfig>(MethodIdCM.GET_QUICK_SEAT_CATEGORY_CONFIG, QUICK_SEAT_CATEGORY_CONFIGS);
            methods.Add(MethodIdCM.GET_QUICK_SEAT_BLOCKS.Name, args => new ServerCallReply(store.List<TQuickSeatBlock>(QUICK_SEAT_BLOCKS, null)
                .Where(block => block.categoryId?.value == ((TGuid)args[0])?.value).ToList<object>()));
            methods.Add(MethodIdCM.SAVE_QUICK_SEAT_BLOCKS.Name, args => SaveQuickSeatBlocks((TSaveQuickSeatBlocksArgs)args[0]));
            methods.Add(MethodIdCM.GET_GAME_CLIENTS_APPEARANCE.Name, args => GetGameClientsAppearance());
            methods.Add(MethodIdCM.SET_GAME_CLIENTS_APPEARANCE.Name, args => SetGameClientsAppearance((TGameClientsAppearance)args[0]));
        }

        /// <summary>
        /// The id and name of every rake structure, or of those whose ids the arguments list.
        /// </summary>
        private ServerCallReply GetRakeStructureItems(object[] arguments)
        {
            var ids = (arguments.FirstOrDefault() as TEntityItemArgs)?.guids?.Select(guid => guid.value).ToList();
            var items = store.List<TRakeStructure>(RAKE_STRUCTURES, null)
                             .Where(structure => ids == null || ids.Contains(structure.guid.value))
                             .Select(structure => new TEntityItem { guid = structure.guid, name = structure.name })
                             .ToList<object>();
            return new ServerCallReply(items);
        }

        /// <summary>
        /// Creates (always under a new guid) or replaces a structure; the changed object is its list
        /// row. An update of a structure that is not kept is refused with NOT_FOUND.
        /// </summary>
        private ServerCallReply SaveRakeStructure(TRakeStructure structure, bool create)
        {
            if (create)
            {
                structure.guid = null;
            }
            else if (store.Get<TRakeStructure>(RAKE_STRUCTURES, structure.guid) == null)
            {
                return Refuse("NOT_FOUND");
            }

            var stored = store.Save(RAKE_STRUCTURES, structure);
            return new ServerCallReply(changedObjects: new object[] { RakeStructureListItem(stored) });
        }

        /// <summary>
        /// The rows of the rake structure list that match the filter's name part and use.
        /// </summary>
        private IReadOnlyList<object> ListRakeStructures(TRakeStructureFilter filter)
        {
            return store.List<TRakeStructure>(RAKE_STRUCTURES, null)
                        .Where(structure => HasText(structure.name, filter.name))
                        .Select(RakeStructureListItem)
                        .Where(item => filter.active == null || item.active == filter.active)
                        .ToList<object>();
        }

        private TRakeStructureListItem RakeStructureListItem(TRakeStructure structure)
        {
            var used = store.Rows(POKER_TABLE_GROUPS).Any(group => (string)(group["settings"]?["rakeStructureId"] as JObject)?["value"] == structure.guid.value);
            return new TRakeStructureListItem { guid = structure.guid, name = structure.name, active = used };
        }

        /// <summary>
        /// Sets the active flag in the settings of the table groups (or boost pools) with the ids;
        /// refused with NOT_FOUND, changing nothing, when one of them is not kept.
        /// </summary>
        private ServerCallReply SetPokerTableGroupStatus(TSetPokerTableGroupStatusArgs args)
        {
            var groups = args.ids.Select(id => store.Rows(POKER_TABLE_GROUPS).FirstOrDefault(row => (string)row["guid"]?["value"] == id.value)).ToList();
            if (groups.Any(group => group?["settings"] is not JObject))
            {
                return Refuse("NOT_FOUND");
            }

            foreach (var group in groups)
            {
                group["settings"]["active"] = args.active;
            }

            return new ServerCallReply();
        }

        /// <summary>
        /// The rows of the poker table group list built from the kept table groups' settings: the
        /// table groups or the boost pools (the boost attribute), by a part of the name and the
        /// status.
        /// </summary>
        private IReadOnlyList<object> ListPokerTableGroups(TPokerTableGroupFilter filter)
        {
            return store.Rows(POKER_TABLE_GROUPS)
                        .Select(PokerTableGroupListItem)
                        .Where(item => item.boost == filter.boost)
                        .Where(item => filter.active == null || item.active == filter.active)
                        .Where(item => HasText(item.name, filter.name))
                        .ToList<object>();
        }

        /// <summary>
        /// The list row of a kept table group: named in the server's default language (else by its
        /// first name), in its game's wallet, a boost pool when its attributes hold the boost one.
        /// </summary>
        private TPokerTableGroupListItem PokerTableGroupListItem(JObject group)
        {
            var settings = group["settings"] as JObject ?? new JObject();
            var gameName = (string)settings["gameName"];
            var boost = ConstantOf("pokerTableAttributes", "boost")?.value;
            return new TPokerTableGroupListItem
            {
                guid = group["guid"]?.ToObject<TGuid>(),
                name = LocalizedName(settings["names"] as JArray),
                gameName = gameName,
                moneyType = store.Rows("clubGames").FirstOrDefault(game => (string)game["name"] == gameName)?["wallet"]?.ToObject<TGuid>(),
                lowStake = settings["lowStake"]?.ToObject<TMoney>(),
                highStake = settings["highStake"]?.ToObject<TMoney>(),
                seats = (int?)settings["seats"] ?? 0,
                active = (bool?)settings["active"] ?? false,
                boost = boost != null && (settings["attributes"] as JArray)?.Any(attribute => (string)attribute["value"] == boost) == true,
                tags = settings["tags"]?.ToObject<string[]>()
            };
        }

        /// <summary>
        /// The rows of "pokerTables" that match the filter: started in the period, in one of the
        /// wallets and game types, of high stakes or not (the row's "highStakes"), by a part of the
        /// table name, with one of the attributes, of a table group with one of the tags, by a part
        /// of the jackpot name, where the hand was played and where a player of the nickname and
        /// login sat (the row's "handIds" and "players"), opened or closed, by owner (name or ids)
        /// and by creator name. The settings' status is the table group's as kept now.
        /// </summary>
        private IReadOnlyList<object> ListPokerTables(TPokerTableFilter filter)
        {
            bool In(TGuid[] ids, TGuid id) => ids == null || ids.Any(guid => guid.value == id?.value);
            bool AnyOf(string[] wanted, IEnumerable<string> values) => wanted == null || wanted.Length == 0 || values?.Intersect(wanted).Any() == true;
            JToken Settings(TGuid id) => store.Rows(POKER_TABLE_GROUPS).FirstOrDefault(row => (string)row["guid"]?["value"] == id?.value)?["settings"];
            var tables = store.Rows(POKER_TABLES)
                              .Where(row => filter.highStakes == null || ((bool?)row["highStakes"] ?? false) == filter.highStakes)
                              .Where(row => string.IsNullOrEmpty(filter.hand) || (row["handIds"] ?? new JArray()).Any(hand => (string)hand == filter.hand))
                              .Where(row => filter.nickname == null && filter.playerLogin == null
                                            || (row["players"] ?? new JArray()).Select(player => player.ToObject<TPlayer>())
                                                                               .Any(player => HasText(player.nickname, filter.nickname) && HasText(player.account, filter.playerLogin)))
                              .Select(row => row.ToObject<TPokerTable>())
                              .Where(table => filter.period?.from == null || table.startDate?.value >= filter.period.from)
                              .Where(table => filter.period?.to == null || table.startDate?.value <= filter.period.to)
                              .Where(table => In(filter.wallets, table.moneyType) && In(filter.gameTypes, table.gameType))
                              .Where(table => HasText(table.name, filter.tableName) && HasText(table.jackpotName, filter.jackpotName))
                              .Where(table => AnyOf(filter.attributes, table.attributes) && AnyOf(filter.tags, Settings(table.settingsId)?["tags"]?.ToObject<string[]>()))
                              .Where(table => filter.opened == null || table.opened == filter.opened)
                              .Where(table => HasText(table.owner?.name, filter.owner) && In(filter.ownerGuids, table.owner?.guid))
                              .Where(table => HasText(table.creator?.name, filter.creator))
                              .ToList();
            foreach (var table in tables)
            {
                table.settingsActive = (bool?)Settings(table.settingsId)?["active"] ?? false;
            }

            return tables.ToList<object>();
        }

        /// <summary>
        /// The row of "commonGameConfig" (the last kept); NOT_FOUND when the data holds none.
        /// </summary>
        private ServerCallReply GetCommonGameConfig()
        {
            var config = store.List<TCommonGameConfig>(COMMON_GAME_CONFIG, null).LastOrDefault();
            return config == null ? Refuse("NOT_FOUND") : new ServerCallReply(new object[] { config });
        }

        /// <summary>
        /// Keeps the sent config in place of the stored one; a value sent as null (a section whose
        /// feature the client lacks) stays as stored. The animations keep their default files, which
        /// the client never sends; a sent file with bytes is kept as a new stored file (KeepFiles), a file sent
        /// by guid stays the one stored, no file means the default plays.
        /// </summary>
        private ServerCallReply SetCommonGameConfig(TCommonGameConfig sent)
        {
            var stored = store.List<TCommonGameConfig>(COMMON_GAME_CONFIG, null).LastOrDefault();
            if (stored == null)
            {
                return Refuse("NOT_FOUND");
            }

            var row = JObject.FromObject(sent);
            KeepStoredWhereNull(row, JObject.FromObject(stored));
            var config = row.ToObject<TCommonGameConfig>();

            store.Delete(COMMON_GAME_CONFIG, store.Rows(COMMON_GAME_CONFIG).Last()["guid"]?.ToObject<TGuid>());
            config.animationConfigs.bustedKo = KeepAnimation(stored.animationConfigs.bustedKo, config.animationConfigs.bustedKo);
            config.animationConfigs.bustedNonKo = KeepAnimation(stored.animationConfigs.bustedNonKo, config.animationConfigs.bustedNonKo);
            config.animationConfigs.bombPot = KeepAnimation(stored.animationConfigs.bombPot, config.animationConfigs.bombPot);
            store.Save(COMMON_GAME_CONFIG, config);
            return new ServerCallReply();
        }

        private static void KeepStoredWhereNull(JObject sent, JObject stored)
        {
            foreach (var property in sent.Properties().ToList())
            {
                if (property.Value.Type == JTokenType.Null)
                {
                    property.Value = stored[property.Name]?.DeepClone() ?? JValue.CreateNull();
                }
                else if (property.Value is JObject inner && stored[property.Name] is JObject storedInner && property.Name == "timeConfig")
                {
                    KeepStoredWhereNull(inner, storedInner);
                }
            }
        }

        private TAnimationConfig KeepAnimation(TAnimationConfig stored, TAnimationConfig sent)
        {
            sent.defaultFile = stored.defaultFile;
            if (sent.file?.bytes != null)
            {
                KeepFiles(sent.file);
            }
            else if (sent.file != null)
            {
                sent.file = stored.file?.guid?.value == sent.file.guid?.value ? stored.file : stored.defaultFile;
            }

            return sent;
        }

        /// <summary>
        /// The kept quick seat blocks ("quickSeatBlocks") of the category, by a part of the name and
        /// the status.
        /// </summary>
        private IReadOnlyList<object> ListQuickSeatBlocks(TQuickSeatBlockFilter filter)
        {
            return store.List<TQuickSeatBlockListItem>(QUICK_SEAT_BLOCKS, null)
                        .Where(block => filter.categoryId == null || block.categoryId?.value == filter.categoryId.value)
                        .Where(block => filter.status == null || block.status?.value == filter.status.value)
                        .Where(block => HasText(block.name, filter.name))
                        .ToList<object>();
        }

        /// <summary>
        /// Sets the status of the kept blocks with the ids, leaving their other fields as kept; the
        /// changed rows go back. Refused with NOT_FOUND, changing nothing, when one of them is not
        /// kept.
        /// </summary>
        private ServerCallReply SetQuickSeatBlocksStatus(TSetQuickSeatBlocksStatusArgs args)
        {
            var blocks = args.ids.Select(id => store.Rows(QUICK_SEAT_BLOCKS).FirstOrDefault(row => (string)row["guid"]?["value"] == id.value)).ToList();
            if (blocks.Any(block => block == null))
            {
                return Refuse("NOT_FOUND");
            }

            foreach (var block in blocks)
            {
                block["status"] = JObject.FromObject(args.status);
            }

            var changed = args.ids.Select(id => (object)store.Get<TQuickSeatBlockListItem>(QUICK_SEAT_BLOCKS, id)).ToArray();
            return new ServerCallReply(changedObjects: changed);
        }

        /// <summary>
        /// Deletes the block with the id; NOT_FOUND when it is not kept.
        /// </summary>
        private ServerCallReply DeleteQuickSeatBlock(TGuid id)
        {
            return store.Delete(QUICK_SEAT_BLOCKS, id) ? new ServerCallReply() : Refuse("NOT_FOUND");
        }

        /// <summary>
        /// Keeps the sent blocks as the category's ("quickSeatCategoryConfigs" holds the category's
        /// config): a kept block of the category left out is deleted, a block with no guid is
        /// created; each gets its type's description ("quickSeatBlockTypeDescriptions") and its
        /// players filter's name. Refused, changing nothing, with NOT_FOUND for an unknown category
        /// and with BLOCK_TYPE_NOT_ALLOWED for a block of a kind the category does not allow.
        /// </summary>
        private ServerCallReply SaveQuickSeatBlocks(TSaveQuickSeatBlocksArgs args)
        {
            var config = store.Get<TQuickSeatCategoryConfig>(QUICK_SEAT_CATEGORY_CONFIGS, args.categoryId);
            if (config == null)
            {
                return Refuse("NOT_FOUND");
            }

            var blocks = args.blocks ?? new TQuickSeatBlock[0];
            if (blocks.Any(block => config.allowedBlockTypes?.Any(type => type.value == block.blockType?.value) != true))
            {
                return Refuse("BLOCK_TYPE_NOT_ALLOWED");
            }

            var sentIds = blocks.Select(block => block.guid?.value).Where(id => id != null).ToList();
            foreach (var kept in store.List<TQuickSeatBlock>(QUICK_SEAT_BLOCKS, null).Where(block => block.categoryId?.value == args.categoryId.value && !sentIds.Contains(block.guid.value)))
            {
                store.Delete(QUICK_SEAT_BLOCKS, kept.guid);
            }

            var saved = blocks.Select(block =>
            {
                block.categoryId = args.categoryId;
                block.typeDescription = store.Get<TEntityItem>(QUICK_SEAT_BLOCK_TYPE_DESCRIPTIONS, block.blockType)?.name;
                block.accessRuleName = block.accessRuleId == null ? null : AccessRuleName(block.accessRuleId);
                return (object)store.Save(QUICK_SEAT_BLOCKS, block);
            }).ToArray();
            return new ServerCallReply(changedObjects: saved);
        }

        /// <summary>
        /// The row of "gameClientsAppearance"; NOT_FOUND when the data holds none.
        /// </summary>
        private ServerCallReply GetGameClientsAppearance()
        {
            var appearance = store.List<TGameClientsAppearance>(GAME_CLIENTS_APPEARANCE, null).LastOrDefault();
            return appearance == null ? Refuse("NOT_FOUND") : new ServerCallReply(new object[] { appearance });
        }

        /// <summary>
        /// Keeps the sent sections in place of the stored ones; the defaults and the attributes stay
        /// the server's. An icon or image sent with bytes is kept as a new stored file (KeepFiles).
        /// </summary>
        private ServerCallReply SetGameClientsAppearance(TGameClientsAppearance sent)
        {
            var stored = store.List<TGameClientsAppearance>(GAME_CLIENTS_APPEARANCE, null).LastOrDefault();
            if (stored == null || stored.guid?.value != sent.guid?.value)
            {
                return Refuse("NOT_FOUND");
            }

            KeepFiles(sent);
            stored.gamesInListHighlighting = sent.gamesInListHighlighting;
            stored.gamesFilterAppearance = sent.gamesFilterAppearance;
            stored.windfallTilesHighlighting = sent.windfallTilesHighlighting;
            store.Save(GAME_CLIENTS_APPEARANCE, stored);
            return new ServerCallReply();
        }
    }
}
