// Stands in for the operator's game server: the poker table groups and boost pools as their editor
// loads and saves them, their tags, and the tags in use.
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
        /// The table groups are the rows of "pokerTableGroups" (TPokerTableGroup: guid and settings);
        /// the tags in use are those of the table groups and the quick seat blocks.
        /// </summary>
        private void AnswerTableGroups()
        {
            methods.Add(MethodIdCM.GET_POKER_TABLE_GROUP.Name, args => GetPokerTableGroup((TGuid)args[0]));
            methods.Add(MethodIdCM.CREATE_POKER_TABLE_GROUP.Name, args => SavePokerTableGroup((TPokerTableGroup)args[0], true));
            methods.Add(MethodIdCM.UPDATE_POKER_TABLE_GROUP.Name, args => SavePokerTableGroup((TPokerTableGroup)args[0], false));
            methods.Add(MethodIdCM.SET_POKER_TABLE_GROUP_TAGS.Name, args => SetPokerTableGroupTags((TSetPokerTableGroupTagsArgs)args[0]));
            methods.Add(MethodIdCM.GET_USED_TAGS.Name, args => new ServerCallReply(UsedTags().ToList<object>()));
        }

        private ServerCallReply GetPokerTableGroup(TGuid id)
        {
            var group = store.Get<TPokerTableGroup>(POKER_TABLE_GROUPS, id);
            return group == null ? Refuse("NOT_FOUND") : new ServerCallReply(new object[] { group });
        }

        /// <summary>
        /// Creates (under a new guid, which the settings take too) or replaces a table group; the
        /// changed object is its list row. An update of a table group not kept is refused with
        /// NOT_FOUND, one without a game or name with INVALID_SETTINGS.
        /// </summary>
        private ServerCallReply SavePokerTableGroup(TPokerTableGroup group, bool create)
        {
            if (string.IsNullOrEmpty(group.settings?.gameName) || group.settings.names == null || group.settings.names.Length == 0)
            {
                return Refuse("INVALID_SETTINGS");
            }

            if (create)
            {
                group.guid = new TGuid { value = Guid.NewGuid().ToString() };
            }
            else if (store.Get<TPokerTableGroup>(POKER_TABLE_GROUPS, group.guid) == null)
            {
                return Refuse("NOT_FOUND");
            }

            group.settings.guid = group.guid;
            store.Save(POKER_TABLE_GROUPS, group);
            return new ServerCallReply(changedObjects: new object[] { PokerTableGroupListItem(StoredRow(group.guid)) });
        }

        /// <summary>
        /// Adds the tags to and removes them from the table groups with the ids; their rows go back.
        /// Refused with NOT_FOUND, changing nothing, when one of them is not kept.
        /// </summary>
        private ServerCallReply SetPokerTableGroupTags(TSetPokerTableGroupTagsArgs args)
        {
            var groups = args.ids.Select(id => store.Get<TPokerTableGroup>(POKER_TABLE_GROUPS, id)).ToList();
            if (groups.Any(group => group == null))
            {
                return Refuse("NOT_FOUND");
            }

            var changed = groups.Select(group =>
            {
                var tags = (group.settings.tags ?? new string[0])
                    .Except(args.removedTags ?? new string[0])
                    .Concat(args.addedTags ?? new string[0])
                    .Distinct()
                    .ToArray();
                group.settings.tags = tags.Length == 0 ? null : tags;
                store.Save(POKER_TABLE_GROUPS, group);
                return (object)PokerTableGroupListItem(StoredRow(group.guid));
            }).ToArray();
            return new ServerCallReply(changedObjects: changed);
        }

        private IEnumerable<string> UsedTags()
        {
            var groupTags = store.Rows(POKER_TABLE_GROUPS).SelectMany(group => group["settings"]?["tags"]?.ToObject<string[]>() ?? new string[0]);
            var blockTags = store.Rows(QUICK_SEAT_BLOCKS).Select(block => (string)block["tag"]).Where(tag => !string.IsNullOrEmpty(tag));
            return groupTags.Concat(blockTags).Distinct().OrderBy(tag => tag);
        }

        private JObject StoredRow(TGuid id)
        {
            return store.Rows(POKER_TABLE_GROUPS).First(row => (string)row["guid"]?["value"] == id.value);
        }

        /// <summary>
        /// The text in the server's default language (else the first one) of texts by language.
        /// </summary>
        private string LocalizedName(JArray names)
        {
            if (names == null || names.Count == 0)
            {
                return null;
            }

            var defaultLanguage = (string)store.Rows("options").FirstOrDefault()?["defaultLanguageCode"];
            var name = names.FirstOrDefault(item => (string)(item["language"] as JObject)?["code"] == defaultLanguage) ?? names[0];
            return (string)name["value"];
        }
    }
}
