// Stands in for the operator's game server: the medals, the player awards and the news of the Global area.
using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.CommManagers.DictionaryService;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        /// <summary>
        /// Answers the Global area's calls from the "medals" (TMedal) and "playerAwards" (TPlayerAward)
        /// tables: the medal list and the award list by their filters, and creating, reading,
        /// changing (its images kept as files), (de)activating and deleting a medal; from the "news"
        /// table the news list, and keeping, publishing, archiving and deleting news; the access
        /// rules of "accessRules"; the payment systems list of "paymentSystems", and a payment system's settings of
        /// "paymentSystemSettings" read and kept, and its fees and limits of "paymentSystemAmounts"; the promotional codes of "promoCodes" (TPromoCodeListItem)
        /// by their filter, and (de)activating one, and the editor's calls (see AnswerPromoCodeEditor); a clan table's settings of "clanTableSettings" (keyed
        /// by the table's guid).
        /// </summary>
        private void AnswerGlobal()
        {
            reports.Add(typeof(TMedalsListFilter), filter => ListMedals((TMedalsListFilter)filter));
            reports.Add(typeof(TPlayerAwardListFilter), filter => ListPlayerAwards((TPlayerAwardListFilter)filter));
            AnswerGet<TMedal>(MethodIdCM.GET_MEDAL, "medals");
            methods.Add(MethodIdCM.CREATE_MEDAL.Name, args =>
            {
                var medal = (TMedal)args[0];
                medal.guid = null;
                KeepFiles(medal);
                return new ServerCallReply(changedObjects: new object[] { store.Save("medals", medal) });
            });
            methods.Add(MethodIdCM.UPDATE_MEDAL.Name, args =>
            {
                var medal = (TMedal)args[0];
                if (store.Get<TMedal>("medals", medal.guid) == null)
                {
                    return Refuse("NOT_FOUND");
                }

                KeepFiles(medal);
                return new ServerCallReply(changedObjects: new object[] { store.Save("medals", medal) });
            });
            methods.Add(MethodIdCM.ACTIVATE_DEACTIVATE_MEDAL.Name, args =>
            {
                var medal = store.Get<TMedal>("medals", (TGuid)args[0]);
                if (medal == null)
                {
                    return Refuse("NOT_FOUND");
                }

                medal.active = (bool)args[1];
                return new ServerCallReply(changedObjects: new object[] { store.Save("medals", medal) });
            });
            methods.Add(MethodIdCM.DELETE_MEDAL.Name, args =>
            {
                var medal = store.Get<TMedal>("medals", (TGuid)args[0]);
                return store.Delete("medals", (TGuid)args[0]) ? new ServerCallReply(changedObjects: new object[] { medal }) : Refuse("NOT_FOUND");
            });

            AnswerGet<TClanTableSettings>(MethodIdCM.GET_CLAN_TABLE_SETTINGS, "clanTableSettings");
            reports.Add(typeof(TPromoCodeListFilter), filter => store.List<TPromoCodeListItem>("promoCodes", filter));
            methods.Add(MethodIdCM.ACTIVATE_DEACTIVATE_PROMO_CODE.Name, args =>
            {
                var promoCode = store.Get<TPromoCodeListItem>("promoCodes", (TGuid)args[0]);
                if (promoCode == null)
                {
                    return Refuse("NOT_FOUND");
                }

                promoCode.active = (bool)args[1];
                promoCode.statusChangeDate = DateTime.UtcNow;
                return new ServerCallReply(changedObjects: new object[] { store.Save("promoCodes", promoCode) });
            });
            AnswerPromoCodeEditor();

            reports.Add(typeof(TNewsListFilter), filter => ListNews((TNewsListFilter)filter));
            methods.Add(MethodIdCM.GET_NEWS.Name, args =>
            {
                var news = store.Get<StoredNews>(NEWS, (TGuid)args[0]);
                return news == null ? Refuse("NOT_FOUND") : new ServerCallReply(new object[] { news.ToNews() });
            });
            methods.Add(MethodIdCM.SET_NEWS.Name, args => SetNews((TNews)args[0]));
            methods.Add(MethodIdCM.DELETE_NEWS.Name, args => ChangeNews((TGuid[])args[0], null));
            methods.Add(MethodIdCM.ARCHIVE_NEWS.Name, args => ChangeNews((TGuid[])args[0], news =>
            {
                news.status = new TGuid { value = NEWS_ARCHIVED };
                news.archivedDate = DateTime.UtcNow;
            }));
            methods.Add(MethodIdCM.PUBLISH_NEWS.Name, args =>
            {
                var publish = (TPublishNewsArgs)args[0];
                return ChangeNews(publish.newsGuids, news =>
                {
                    news.status = new TGuid { value = NEWS_PUBLISHED };
                    news.publishedDate = DateTime.UtcNow;
                    if (publish.archiveDate != null)
                    {
                        news.schedule.archiveDate = publish.archiveDate;
                        news.schedule.timezone = publish.archiveDateTimezone;
                    }
                });
            });
            dictionaryMethods.Add(DictionaryServiceMethodIdCM.GET_ACCESS_RULES.Name, GetAccessRules);
            AddReport<TPaymentSystemSettingsFilter, TPaymentSystemSettingsRow>("paymentSystems");
            AnswerGet<TPaymentSystemSettings>(MethodIdCM.GET_PAYMENT_SYSTEM_SETTINGS, "paymentSystemSettings");
            methods.Add(MethodIdCM.GET_PAYMENT_SYSTEM_FEES.Name, args =>
                GetPaymentSystemAmounts((TGuid)args[0], (string)args[1], amounts => amounts.fees));
            methods.Add(MethodIdCM.SAVE_PAYMENT_SYSTEM_FEES.Name, args =>
                SavePaymentSystemAmounts((TGuid)args[0], (string)args[1], amounts => amounts.fees = (TPaymentSystemFee[])args[2]));
            methods.Add(MethodIdCM.GET_PAYMENT_SYSTEM_LIMITS.Name, args =>
                GetPaymentSystemAmounts((TGuid)args[0], (string)args[1], amounts => amounts.limits));
            methods.Add(MethodIdCM.SAVE_PAYMENT_SYSTEM_LIMITS.Name, args =>
                SavePaymentSystemAmounts((TGuid)args[0], (string)args[1], amounts => amounts.limits = (TPaymentSystemLimit[])args[2]));
            methods.Add(MethodIdCM.SAVE_PAYMENT_SYSTEM_SETTINGS.Name, args => SavePaymentSystemSettings((TPaymentSystemSettings)args[0]));
        }

        /// <summary>
        /// Keeps a payment system's settings (its logo as a file) and brings its list row in line:
        /// name, logo, state, currencies, and the faces where deposits and cashouts are on (the
        /// default face not being one).
        /// </summary>
        private ServerCallReply SavePaymentSystemSettings(TPaymentSystemSettings settings)
        {
            var row = store.Get<TPaymentSystemSettingsRow>("paymentSystems", settings.guid);
            if (row == null || store.Get<TPaymentSystemSettings>("paymentSystemSettings", settings.guid) == null)
            {
                return Refuse("NOT_FOUND");
            }

            KeepFiles(settings);
            store.Save("paymentSystemSettings", settings);
            var faces = (settings.faceSettings ?? new TPaymentSystemFaceSettings[0]).Where(face => !face.isDefault).ToList();
            row.paymentSystemName = settings.paymentSystemName;
            row.logo = settings.logo;
            row.enabled = settings.enabled;
            row.currencies = settings.enabledCurrencies;
            row.depositFaces = faces.Where(face => face.depositsEnabled).Select(face => face.face).ToArray();
            row.cashoutFaces = faces.Where(face => face.cashoutsEnabled).Select(face => face.face).ToArray();
            return new ServerCallReply(changedObjects: new object[] { store.Save("paymentSystems", row) });
        }

        private const string NEWS = "news";

        private const string NEWS_DRAFT = "news-status-draft";

        private const string NEWS_PUBLISHED = "news-status-published";

        private const string NEWS_ARCHIVED = "news-status-archived";

        /// <summary>
        /// The fees or limits of one payment system for one operation or kind, kept in
        /// "paymentSystemAmounts" under the guid "payment system id/operation".
        /// </summary>
        public class StoredPaymentSystemAmounts : TBaseTransportObject
        {
            public TGuid guid;

            public TPaymentSystemFee[] fees;

            public TPaymentSystemLimit[] limits;
        }

        private static TGuid PaymentSystemAmountsGuid(TGuid paymentSystemId, string operation) =>
            new TGuid { value = paymentSystemId?.value + "/" + operation };

        /// <summary>
        /// The stored fees or limits of the payment system; none when nothing was kept yet; refused
        /// for an unknown payment system.
        /// </summary>
        private ServerCallReply GetPaymentSystemAmounts(TGuid paymentSystemId, string operation, Func<StoredPaymentSystemAmounts, object[]> select)
        {
            if (store.Get<TPaymentSystemSettings>("paymentSystemSettings", paymentSystemId) == null)
            {
                return Refuse("NOT_FOUND");
            }

            var amounts = store.Get<StoredPaymentSystemAmounts>("paymentSystemAmounts", PaymentSystemAmountsGuid(paymentSystemId, operation));
            return new ServerCallReply(amounts == null ? new object[0] : select(amounts) ?? new object[0]);
        }

        private ServerCallReply SavePaymentSystemAmounts(TGuid paymentSystemId, string operation, Action<StoredPaymentSystemAmounts> change)
        {
            if (store.Get<TPaymentSystemSettings>("paymentSystemSettings", paymentSystemId) == null)
            {
                return Refuse("NOT_FOUND");
            }

            var guid = PaymentSystemAmountsGuid(paymentSystemId, operation);
            var amounts = store.Get<StoredPaymentSystemAmounts>("paymentSystemAmounts", guid) ?? new StoredPaymentSystemAmounts { guid = guid };
            change(amounts);
            store.Save("paymentSystemAmounts", amounts);
            return new ServerCallReply();
        }

        /// <summary>
        /// A news record as the server keeps it: the record with its status, when it was created and
        /// by whom, and when it was published and archived.
        /// </summary>
        public class StoredNews : TNews
        {
            public TGuid status;

            public DateTime? creationDate;

            public string creatorName;

            public DateTime? publishedDate;

            public DateTime? archivedDate;

            public TNews ToNews()
            {
                return new TNews
                {
                    guid = guid, name = name, category = category, sites = sites, uacRuleGuid = uacRuleGuid, uacRuleName = uacRuleName,
                    schedule = schedule, contentFormat = contentFormat, content = content, priority = priority
                };
            }

            /// <summary>
            /// The list row: the actual publish and archive dates, or else the planned ones of the
            /// schedule (taken as they are, without the time zone).
            /// </summary>
            public TNewsListItem ToListItem()
            {
                return new TNewsListItem
                {
                    guid = guid, newsName = name, category = category, status = status, priority = priority ?? 0, sites = sites,
                    usersFilter = uacRuleName, schedule = schedule, creationDate = creationDate,
                    creator = new TInitiator { name = creatorName },
                    publishDate = publishedDate, plannedPublishDate = publishedDate == null ? Local(schedule?.publishDate) : null,
                    archiveDate = archivedDate, plannedArchiveDate = archivedDate == null ? Local(schedule?.archiveDate) : null
                };
            }

            private static DateTime? Local(TLocalDateTime date)
            {
                return date == null ? (DateTime?)null : new DateTime(date.year, date.month, date.day, date.hour, date.minute, date.second);
            }
        }

        /// <summary>
        /// The news rows by a name mask, categories and statuses.
        /// </summary>
        private IReadOnlyList<object> ListNews(TNewsListFilter filter)
        {
            return store.List<StoredNews>(NEWS, null)
                .Where(news => GlobalContains(news.name, filter.newsName)
                               && (filter.categories == null || filter.categories.Any(id => id.value == news.category?.value))
                               && (filter.statuses == null || filter.statuses.Any(id => id.value == news.status?.value)))
                .Select(news => news.ToListItem())
                .ToList<object>();
        }

        /// <summary>
        /// Keeps a record and its images: a new one (no guid) as a draft created now by the logged-in
        /// administrator, a known one in place of the stored one, keeping its status, dates and
        /// creator. The list row comes back as the changed object.
        /// </summary>
        private ServerCallReply SetNews(TNews news)
        {
            var stored = news.guid == null ? null : store.Get<StoredNews>(NEWS, news.guid);
            if (news.guid != null && stored == null)
            {
                return Refuse("NOT_FOUND");
            }

            KeepFiles(news);
            var row = new StoredNews
            {
                guid = news.guid, name = news.name, category = news.category, sites = news.sites, uacRuleGuid = news.uacRuleGuid,
                uacRuleName = news.uacRuleGuid == null ? null : AccessRuleName(news.uacRuleGuid),
                schedule = news.schedule, contentFormat = news.contentFormat, content = news.content, priority = news.priority,
                status = stored?.status ?? new TGuid { value = NEWS_DRAFT },
                creationDate = stored?.creationDate ?? DateTime.UtcNow,
                creatorName = stored?.creatorName ?? loggedIn?.login,
                publishedDate = stored?.publishedDate,
                archivedDate = stored?.archivedDate
            };
            return new ServerCallReply(changedObjects: new object[] { store.Save(NEWS, row).ToListItem() });
        }

        /// <summary>
        /// Changes (or, without a change, deletes) the records with the guids; NOT_FOUND when one
        /// is unknown. The changed (or deleted) list rows come back.
        /// </summary>
        private ServerCallReply ChangeNews(TGuid[] guids, Action<StoredNews> change)
        {
            var all = (guids ?? new TGuid[0]).Select(guid => store.Get<StoredNews>(NEWS, guid)).ToList();
            if (all.Any(news => news == null))
            {
                return Refuse("NOT_FOUND");
            }

            var changed = new List<object>();
            foreach (var news in all)
            {
                if (change == null)
                {
                    store.Delete(NEWS, news.guid);
                    changed.Add(news.ToListItem());
                    continue;
                }

                change(news);
                changed.Add(store.Save(NEWS, news).ToListItem());
            }

            return new ServerCallReply(changedObjects: changed);
        }

        /// <summary>
        /// The access rules of a user type for any of the areas, or those with the ids.
        /// </summary>
        private ServerCallReply GetAccessRules(object[] arguments)
        {
            var userType = arguments.ElementAtOrDefault(0) as TGuid;
            var areas = arguments.ElementAtOrDefault(1) as TGuid[];
            var ids = arguments.ElementAtOrDefault(2) as TGuid[];
            var rules = store.List<TAccessRuleItem>("accessRules", null)
                .Where(rule => ids != null
                    ? ids.Any(id => id.value == rule.guid.value)
                    : (userType == null || userType.value == rule.userType?.value)
                      && (areas == null || areas.Any(area => rule.accessAreas?.Any(ruleArea => ruleArea.value == area.value) == true)))
                .ToList<object>();
            return new ServerCallReply(rules);
        }

        private string AccessRuleName(TGuid id)
        {
            return store.Get<TAccessRuleItem>("accessRules", id)?.name;
        }

        /// <summary>
        /// The medals as list rows, named in the server's default language (else their first
        /// name), with the number of awards of each; filtered by a name mask, types, weight range and
        /// status.
        /// </summary>
        private IReadOnlyList<object> ListMedals(TMedalsListFilter filter)
        {
            var language = (string)store.Rows("options").FirstOrDefault()?["defaultLanguageCode"];
            var awards = store.List<TPlayerAward>("playerAwards", null);
            return store.List<TMedal>("medals", null)
                .Select(medal => new TMedalsListItem
                {
                    guid = medal.guid,
                    name = GlobalLocalized(medal.names, language),
                    description = GlobalLocalized(medal.descriptions, language),
                    smallImage = medal.smallImage,
                    bigImage = medal.bigImage,
                    active = medal.active,
                    weight = medal.weight,
                    medalType = medal.medalType,
                    issuedCount = awards.Count(award => award.medalId?.value == medal.guid.value)
                })
                .Where(item => GlobalContains(item.name, filter.medalName)
                               && (filter.types == null || filter.types.Any(type => type.value == item.medalType?.value))
                               && GlobalInRange(item.weight, filter.weight)
                               && (filter.status == null || filter.status == item.active))
                .ToList<object>();
        }

        /// <summary>
        /// The awards that match the filter: the date range, the player's login (a mask, or any of
        /// the uploaded logins exactly) and short id, masks of the medal and grantee names, and the
        /// player and medal id lists.
        /// </summary>
        private IReadOnlyList<object> ListPlayerAwards(TPlayerAwardListFilter filter)
        {
            return store.List<TPlayerAward>("playerAwards", null)
                .Where(award => (filter.date?.from == null || award.date >= filter.date.from)
                                && (filter.date?.to == null || award.date <= filter.date.to)
                                && UploadMatches(award.playerLogin, filter.login, (login, value) => GlobalContains(login, value))
                                && UploadMatches(award.playerShortId, filter.shortId, (shortId, value) => shortId == value)
                                && GlobalContains(award.medalName, filter.medalNameMask)
                                && GlobalContains(award.granteeName, filter.granteeNameMask)
                                && (filter.concretePlayerIds == null || filter.concretePlayerIds.Any(id => id.value == award.playerId?.value))
                                && (filter.concreteMedalIds == null || filter.concreteMedalIds.Any(id => id.value == award.medalId?.value)))
                .ToList<object>();
        }

        private static string GlobalLocalized(TLocalizedString[] texts, string language)
        {
            return (texts?.FirstOrDefault(text => string.Equals(text.languageCode, language, StringComparison.OrdinalIgnoreCase)) ?? texts?.FirstOrDefault())?.text;
        }

        private static bool GlobalContains(string text, string mask)
        {
            return mask == null || (text != null && text.IndexOf(mask, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private static bool GlobalInRange(int value, TIntRange range)
        {
            return range == null || ((range.from == null || value >= range.from) && (range.to == null || value <= range.to));
        }

        /// <summary>
        /// The promotional code editor: a code of "promoCodeDetails" (TPromoCode; a code of the list
        /// with no details yet is built from its row), saving one (its list row in "promoCodes" is
        /// made or renamed and sent back changed; a new one's creator is the logged-in administrator),
        /// a webmaster's campaigns of "campaigns", a code's
        /// aliases of "promoCodeAliases" (keyed by the code's guid in "promoCode") listed, added,
        /// deleted and exported as CSV, and the users of "foundUsers" whose login holds a text.
        /// </summary>
        private void AnswerPromoCodeEditor()
        {
            methods.Add(MethodIdCM.GET_PROMO_CODE.Name, args =>
            {
                var id = (TGuid)args[0];
                var promoCode = store.Get<TPromoCode>("promoCodeDetails", id);
                if (promoCode == null)
                {
                    var row = store.Get<TPromoCodeListItem>("promoCodes", id);
                    if (row == null)
                    {
                        return Refuse("NOT_FOUND");
                    }

                    promoCode = new TPromoCode { guid = row.guid, name = row.name, usageNumber = row.usageNumber, limits = new TPromoCodeLimits() };
                }

                return new ServerCallReply(new object[] { promoCode });
            });
            methods.Add(MethodIdCM.SAVE_PROMO_CODE.Name, args =>
            {
                var promoCode = (TPromoCode)args[0];
                var isNew = promoCode.guid == null;
                var taken = store.Rows("promoCodes").Any(row => (string)row["name"] == promoCode.name && (isNew || (string)row["guid"]?["value"] != promoCode.guid.value));
                if (taken)
                {
                    return Refuse("PROMO_CODE_NAME_IS_USED");
                }

                var saved = store.Save("promoCodeDetails", promoCode);
                var listItem = store.Get<TPromoCodeListItem>("promoCodes", saved.guid) ?? new TPromoCodeListItem { guid = saved.guid, creationDate = DateTime.UtcNow, creatorLogin = loggedIn?.login };
                listItem.name = saved.name;
                listItem.active = saved.status?.value == "promo-code-status-active";
                listItem.affiliate = saved.referrer;
                listItem.affiliateLogin = saved.referrerName;
                listItem.statusChangeDate = DateTime.UtcNow;
                if (isNew && saved.useViaAlias)
                {
                    AddAliases(saved, saved.activeAliases);
                }

                return new ServerCallReply(changedObjects: new object[] { store.Save("promoCodes", listItem) });
            });
            methods.Add(MethodIdCM.GET_USER_CAMPAIGNS.Name, args =>
            {
                // The campaigns are the affiliates' (webmasters'): a user of another type has none.
                var isWebmaster = ((TGuid)args[0])?.value == ConstantOf("userTypes", "webmaster")?.value;
                var userId = ((TGuid)args[1]).value;
                return new ServerCallReply(store.Rows("campaigns")
                                                 .Where(row => isWebmaster && (string)row["webMaster"]?["guid"]?["value"] == userId)
                                                 .Select(row => (object)new TEntityItem { guid = new TGuid { value = (string)row["guid"]["value"] }, name = (string)row["name"] })
                                                 .ToArray());
            });
            methods.Add(MethodIdCM.GET_PROMO_CODE_ALIASES.Name, args => new ServerCallReply(Aliases((TGuid)args[0]).ToArray<object>()));
            methods.Add(MethodIdCM.ADD_PROMO_CODE_ALIASES.Name, args =>
            {
                var promoCode = store.Get<TPromoCode>("promoCodeDetails", (TGuid)args[0]);
                return promoCode == null ? Refuse("NOT_FOUND") : new ServerCallReply(AddAliases(promoCode, (int)args[1]).ToArray<object>());
            });
            methods.Add(MethodIdCM.DELETE_PROMO_CODE_ALIASES.Name, args =>
            {
                foreach (var aliasId in (TGuid[])args[1])
                {
                    store.Delete("promoCodeAliases", aliasId);
                }

                return new ServerCallReply(Aliases((TGuid)args[0]).ToArray<object>());
            });
            methods.Add(MethodIdCM.EXPORT_PROMO_CODE_ALIASES.Name, args =>
            {
                bool active = (bool)args[1], used = (bool)args[2];
                var aliases = Aliases((TGuid)args[0]).Where(alias => alias.used ? used : active).Select(alias => alias.name);
                return new ServerCallReply(new object[] { string.Join("\n", new[] { "Alias" }.Concat(aliases)) });
            });
            methods.Add(MethodIdCM.FIND_USERS.Name, args =>
                new ServerCallReply(store.List<TFoundUser>("foundUsers", new { name = (string)args[0] }).ToArray<object>()));
        }

        private IEnumerable<TPromoCodeAlias> Aliases(TGuid promoCodeId)
        {
            return store.Rows("promoCodeAliases")
                        .Where(row => (string)row["promoCode"] == promoCodeId.value)
                        .Select(row => row.ToObject<TPromoCodeAlias>());
        }

        /// <summary>
        /// New aliases of the code: its alias prefix and a running number.
        /// </summary>
        private List<TPromoCodeAlias> AddAliases(TPromoCode promoCode, int count)
        {
            var first = Aliases(promoCode.guid).Count() + 1;
            var added = new List<TPromoCodeAlias>();
            for (var number = first; number < first + count; number++)
            {
                var alias = store.Save("promoCodeAliases", new TPromoCodeAlias { name = (promoCode.aliasPrefix ?? string.Empty) + number });
                store.Rows("promoCodeAliases").First(row => (string)row["guid"]["value"] == alias.guid.value)["promoCode"] = promoCode.guid.value;
                added.Add(alias);
            }

            return added;
        }
    }
}
