// Stands in for the operator's game server: the players, fraud control and affiliates of the Users area.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        private const string SUSPICION_SETTINGS = "suspicionSettings";
        private const string IOVATION_SETTINGS = "iovationSettings";
        private const string PSEUDONYMS = "pseudonyms";
        private const string PLAYERS_RESTRICTIONS = "playersRestrictions";
        private const string REFERRED_PLAYERS = "referredPlayers";
        private const string PLAYER_PERSONAL = "playerPersonal";
        private const string AVATARS_PACKS = "avatarsPacks";
        private const string REGISTRATION_SETTINGS = "registrationSettings";
        private const string WEBMASTER_PERSONAL = "webmasterPersonal";
        private const string AFFILIATE_ADJUSTMENTS = "affiliateAdjustments";
        private const string AFFILIATE_CHARGEBACKS = "affiliateChargebacks";
        private const string CAMPAIGNS = "campaigns";

        /// <summary>
        /// Answers the Users area's calls from its tables: the suspicion and Iovation settings (one
        /// row each), pseudonyms, players with their game limits, referred players, players'
        /// personal data, avatar packs, the registration settings (one row), and the affiliates:
        /// personal data (whose rows make the affiliates' summary), revenue adjustments,
        /// chargebacks and campaigns.
        /// </summary>
        private void AnswerUsers()
        {
            AddReport<TSuspicionSettingsFilter, TSuspicionSettings>(SUSPICION_SETTINGS);
            methods.Add(MethodIdCM.GET_SUSPICION_SETTINGS.Name, args => Single<TSuspicionSettings>(SUSPICION_SETTINGS));
            methods.Add(MethodIdCM.SET_SUSPICION_SETTINGS.Name, args => SaveSingle(SUSPICION_SETTINGS, (TSuspicionSettings)args[0]));

            AddReport<TIovationSettingsFilter, TIovationSettings>(IOVATION_SETTINGS);
            methods.Add(MethodIdCM.SET_IOVATION_SETTINGS.Name, args => SetIovationSettings((TIovationSettingsArgs)args[0]));

            reports.Add(typeof(TPseudonymsFilter), filter => ListPseudonyms((TPseudonymsFilter)filter));
            methods.Add(MethodIdCM.SET_PSEUDONYM.Name, args => SetPseudonym((TPseudonym)args[0]));
            methods.Add(MethodIdCM.SET_PSEUDONYMS_CONFIG.Name, args => SetPseudonymsConfig((TPseudonymConfig)args[0]));
            methods.Add(MethodIdCM.DELETE_PSEUDONYMS.Name, args => DeleteAll<TPseudonym>(PSEUDONYMS, (TGuid[])args[0]));

            reports.Add(typeof(TPlayersRestrictionsFilter), filter => ListPlayersRestrictions((TPlayersRestrictionsFilter)filter));
            methods.Add(MethodIdCM.GET_PLAYER_GAME_RESTRICTIONS.Name, args => GetGameRestrictions((TGuid)args[0]));
            methods.Add(MethodIdCM.SET_PLAYER_GAME_RESTRICTIONS.Name, args => SetGameRestrictions((TSetGameRestrictionsArgs)args[0]));

            reports.Add(typeof(TReferredPlayersFilter), filter => ListReferredPlayers((TReferredPlayersFilter)filter));

            AnswerGet<TPlayerPersonal>(MethodIdCM.GET_PLAYER_PERSONAL, PLAYER_PERSONAL);
            methods.Add(MethodIdCM.SET_PLAYER_PERSONAL.Name, args => SaveExisting(PLAYER_PERSONAL, (TPlayerPersonal)args[0]));
            methods.Add(MethodIdCM.VERIFY_PLAYER.Name, args => VerifyPlayer((TGuid)args[0]));

            reports.Add(typeof(TAvatarsPacksFilter), filter => ListAvatarsPacks((TAvatarsPacksFilter)filter));
            AnswerGet<TAvatarsPack>(MethodIdCM.GET_AVATARS_PACK, AVATARS_PACKS);
            methods.Add(MethodIdCM.SET_AVATARS_PACK.Name, args => SetAvatarsPack((TAvatarsPack)args[0], false));
            methods.Add(MethodIdCM.SET_SYSTEM_AVATARS_PACK.Name, args => SetAvatarsPack((TAvatarsPack)args[0], true));
            methods.Add(MethodIdCM.PUBLISH_AVATARS_PACKS.Name, args => PublishAvatarsPacks((TPublishAvatarPacksArgs)args[0]));

            methods.Add(MethodIdCM.GET_REGISTRATION_SETTINGS.Name, args => Single<TRegistrationSettings>(REGISTRATION_SETTINGS));
            methods.Add(MethodIdCM.SET_REGISTRATION_SETTINGS.Name, args => SaveSingle(REGISTRATION_SETTINGS, (TRegistrationSettings)args[0]));

            reports.Add(typeof(TWebmasterSummaryInfoFilter), filter => ListWebmasterSummaries((TWebmasterSummaryInfoFilter)filter));
            reports.Add(typeof(TWebmasterPersonalFilter), filter => ListWebmasterPersonal((TWebmasterPersonalFilter)filter));
            reports.Add(typeof(TAccAffAdjustmentsFilter), filter => OfWebmasters<TAccAffAdjustment>(AFFILIATE_ADJUSTMENTS, ((TAccAffAdjustmentsFilter)filter).webmasters, row => row.webmaster));
            reports.Add(typeof(TWebmasterChargebacksFilter), filter => OfWebmasters<TWebmasterChargeback>(AFFILIATE_CHARGEBACKS, ((TWebmasterChargebacksFilter)filter).webmasters, row => row.webmaster));
            reports.Add(typeof(TCampaignsFilter), filter => OfWebmasters<TCampaign>(CAMPAIGNS, ((TCampaignsFilter)filter).webmasters, row => row.webMaster));
            tablesByRowType.Add(typeof(TCampaign), CAMPAIGNS);
            methods.Add(MethodIdCM.SET_WEBMASTER_ADJUSTMENT.Name, args => SetWebmasterAdjustment((TGuid)args[0], (TMoney)args[1], (string)args[2]));
            var saveObject = methods[MethodIdCM.SAVE_OBJECT.Name];
            methods[MethodIdCM.SAVE_OBJECT.Name] = args => args[0] is TWebmasterPersonal personal ? SaveWebmasterPersonal(personal) : saveObject(args);
        }

        /// <summary>
        /// The one row of the table; NOT_FOUND when there is none.
        /// </summary>
        private ServerCallReply Single<T>(string table) where T : TBaseTransportObject
        {
            var row = store.List<T>(table, null).FirstOrDefault();
            return row == null ? Refuse("NOT_FOUND") : new ServerCallReply(new object[] { row });
        }

        /// <summary>
        /// Keeps the settings in place of the table's one row (settings are sent without a guid).
        /// </summary>
        private ServerCallReply SaveSingle<T>(string table, T settings) where T : TIdentifiableTransportObject
        {
            settings.guid = store.List<T>(table, null).FirstOrDefault()?.guid;
            return new ServerCallReply(new object[] { store.Save(table, settings) });
        }

        /// <summary>
        /// Keeps the row in place of the stored one; NOT_FOUND when there is none.
        /// </summary>
        private ServerCallReply SaveExisting<T>(string table, T row) where T : TIdentifiableTransportObject
        {
            return store.Get<T>(table, row.guid) == null ? Refuse("NOT_FOUND") : new ServerCallReply(new object[] { store.Save(table, row) });
        }

        /// <summary>
        /// The deleted rows come back as the changed objects.
        /// </summary>
        private ServerCallReply DeleteAll<T>(string table, TGuid[] ids) where T : TBaseTransportObject
        {
            var deleted = (ids ?? new TGuid[0]).Select(id => store.Get<T>(table, id)).Where(row => row != null).ToList();
            foreach (var id in ids ?? new TGuid[0])
            {
                store.Delete(table, id);
            }

            return new ServerCallReply(changedObjects: deleted);
        }

        /// <summary>
        /// A certificate or key that is sent replaces the one set; the certificate's expiry is read
        /// from it, and one that is not a certificate is refused.
        /// </summary>
        private ServerCallReply SetIovationSettings(TIovationSettingsArgs args)
        {
            var settings = store.List<TIovationSettings>(IOVATION_SETTINGS, null).FirstOrDefault() ?? new TIovationSettings();
            if (args.certificate != null)
            {
                try
                {
                    settings.certificateNotAfter = new X509Certificate2(args.certificate).NotAfter.ToUniversalTime();
                    settings.certificateIsSpecified = true;
                }
                catch (Exception)
                {
                    return Refuse("WRONG_CERTIFICATE");
                }
            }

            settings.privateKeyIsSpecified |= args.privateKey != null;
            settings.checkEnabled = args.checkEnabled;
            settings.url = args.url;
            settings.subscriberId = args.subscriberId;
            settings.subscriberAccount = args.subscriberAccount;
            settings.subscriberPasscode = args.subscriberPasscode;
            settings.rulesetName = args.rulesetName;
            settings.denialResults = args.denialResults;
            settings.cachingSettings = args.cachingSettings;
            return new ServerCallReply(new object[] { store.Save(IOVATION_SETTINGS, settings) });
        }

        private IReadOnlyList<object> ListPseudonyms(TPseudonymsFilter filter)
        {
            return store.List<TPseudonym>(PSEUDONYMS, null)
                .Where(row => DateInRange(row.date, filter.date) && HasText(row.pseudonym, filter.pseudonym))
                .ToList<object>();
        }

        /// <summary>
        /// A pseudonym that is taken already is refused; its image is kept as a file.
        /// </summary>
        private ServerCallReply SetPseudonym(TPseudonym pseudonym)
        {
            if (store.List<TPseudonym>(PSEUDONYMS, null).Any(row => string.Equals(row.pseudonym, pseudonym.pseudonym, StringComparison.OrdinalIgnoreCase)))
            {
                return Refuse("PSEUDONYM_EXISTS");
            }

            pseudonym.guid = null;
            KeepFiles(pseudonym);
            return new ServerCallReply(changedObjects: new object[] { store.Save(PSEUDONYMS, pseudonym) });
        }

        /// <summary>
        /// Removes the pseudonyms loaded before the horizon.
        /// </summary>
        private ServerCallReply SetPseudonymsConfig(TPseudonymConfig config)
        {
            foreach (var old in store.List<TPseudonym>(PSEUDONYMS, null).Where(row => row.date < config.horizon))
            {
                store.Delete(PSEUDONYMS, old.guid);
            }

            return new ServerCallReply();
        }

        private IReadOnlyList<object> ListPlayersRestrictions(TPlayersRestrictionsFilter filter)
        {
            return store.List<TPlayersRestriction>(PLAYERS_RESTRICTIONS, null)
                .Where(row => LoginMatches(row.player?.account, filter.login)
                              && LoginMatches(row.player?.nickname, filter.nickName)
                              && (filter.shortId?.value == null || row.player?.shortId == filter.shortId.value)
                              && AnyOf(row.player?.status, filter.statusesIdList)
                              && (filter.limitTypes == null || (row.limitTypes ?? new TGuid[0]).Any(type => AnyOf(type, filter.limitTypes)))
                              && (filter.networkNames == null || filter.networkNames.Contains(row.face)))
                .ToList<object>();
        }

        private ServerCallReply GetGameRestrictions(TGuid player)
        {
            var row = RestrictionsOf(player);
            return row == null ? Refuse("NOT_FOUND") : new ServerCallReply((row.restrictions ?? new TGameRestriction[0]).ToList<object>());
        }

        private ServerCallReply SetGameRestrictions(TSetGameRestrictionsArgs args)
        {
            var row = RestrictionsOf(args.player);
            if (row == null)
            {
                return Refuse("NOT_FOUND");
            }

            // The Limit filter reads the types of the limits held, by their dictionary's rows.
            var types = (args.restrictions ?? new TGameRestriction[0]).Select(restriction => restriction.type).ToList();
            row.restrictions = args.restrictions;
            row.limitTypes = store.Rows("SYNTH_RESTRICTION_TYPE").Where(type => types.Contains((string)type["type"])).Select(type => type["guid"].ToObject<TGuid>()).ToArray();
            return new ServerCallReply(changedObjects: new object[] { store.Save(PLAYERS_RESTRICTIONS, row) });
        }

        private TPlayersRestriction RestrictionsOf(TGuid player)
        {
            return store.List<TPlayersRestriction>(PLAYERS_RESTRICTIONS, null).FirstOrDefault(row => row.player?.guid?.value == player?.value);
        }

        /// <summary>
        /// The verification services confirm the player's stored email, phone, SSN and address that
        /// are filled in; what is verified already stays so, forced or not.
        /// </summary>
        private ServerCallReply VerifyPlayer(TGuid id)
        {
            var player = store.Get<TPlayerPersonal>(PLAYER_PERSONAL, id);
            if (player == null)
            {
                return Refuse("NOT_FOUND");
            }

            player.emailVerified |= !string.IsNullOrEmpty(player.email);
            player.phoneVerified |= !string.IsNullOrEmpty(player.phone);
            player.ssnVerified |= !string.IsNullOrEmpty(player.ssn);
            player.addressVerified |= !string.IsNullOrEmpty(player.address);
            return new ServerCallReply(changedObjects: new object[] { store.Save(PLAYER_PERSONAL, player) });
        }

        private IReadOnlyList<object> ListReferredPlayers(TReferredPlayersFilter filter)
        {
            return store.List<TReferredPlayer>(REFERRED_PLAYERS, null)
                .Where(row => AnyOf(row.player?.guid, filter.referringPlayersGuidList)
                              && HasText(row.referredPlayer?.account, filter.referredPlayerAccountMask)
                              && AnyOf(row.referredPlayer?.status, filter.referredPlayerStatuses)
                              && HasText(row.promoCodeName, filter.promoCodeName))
                .ToList<object>();
        }

        /// <summary>
        /// The packs without their avatars' images, by a name mask and statuses.
        /// </summary>
        private IReadOnlyList<object> ListAvatarsPacks(TAvatarsPacksFilter filter)
        {
            return store.List<TAvatarsPack>(AVATARS_PACKS, null)
                .Where(row => HasText(row.name, filter.name) && AnyOf(row.status, filter.status))
                .ToList<object>();
        }

        /// <summary>
        /// A new standard pack is a draft; a stored one keeps its status. The system pack takes only
        /// its avatars, and only through the system call. New avatars and their images get ids.
        /// </summary>
        private ServerCallReply SetAvatarsPack(TAvatarsPack pack, bool system)
        {
            var stored = pack.guid == null ? null : store.Get<TAvatarsPack>(AVATARS_PACKS, pack.guid);
            if (pack.guid != null && stored == null)
            {
                return Refuse("NOT_FOUND");
            }

            if ((stored?.system ?? false) != system)
            {
                return Refuse(system ? "NOT_SYSTEM_PACK" : "SYSTEM_PACK");
            }

            // An image kept already comes by its id alone; the stored bytes stay with it.
            var storedImages = store.List<TAvatarsPack>(AVATARS_PACKS, null)
                .SelectMany(row => row.avatars ?? new TAvatarContent[0])
                .Where(avatar => avatar.image?.guid != null && avatar.image.bytes != null)
                .GroupBy(avatar => avatar.image.guid.value)
                .ToDictionary(group => group.Key, group => group.First().image.bytes);
            foreach (var avatar in pack.avatars ?? new TAvatarContent[0])
            {
                if (avatar.image?.bytes == null && avatar.image?.guid != null && storedImages.TryGetValue(avatar.image.guid.value, out var bytes))
                {
                    avatar.image.bytes = bytes;
                }

                avatar.id = avatar.id ?? new TGuid { value = Guid.NewGuid().ToString() };
                KeepFiles(avatar);
            }

            if (system)
            {
                stored.avatars = pack.avatars;
                return new ServerCallReply(changedObjects: new object[] { store.Save(AVATARS_PACKS, stored) });
            }

            pack.system = false;
            pack.status = stored?.status ?? ConstantOf("avatarsPackStatusIds", "draft");
            return new ServerCallReply(changedObjects: new object[] { store.Save(AVATARS_PACKS, pack) });
        }

        /// <summary>
        /// The packs are published now and archived at the date given, if any; the system pack is
        /// not published.
        /// </summary>
        private ServerCallReply PublishAvatarsPacks(TPublishAvatarPacksArgs args)
        {
            var packs = (args.ids ?? new TGuid[0]).Select(id => store.Get<TAvatarsPack>(AVATARS_PACKS, id)).ToList();
            if (packs.Count == 0 || packs.Any(pack => pack == null || pack.system))
            {
                return Refuse("WRONG_PACKS");
            }

            foreach (var pack in packs)
            {
                pack.status = ConstantOf("avatarsPackStatusIds", "published");
                pack.archiveDate = args.archiveDate;
                pack.timezone = args.timezone ?? pack.timezone;
                store.Save(AVATARS_PACKS, pack);
            }

            return new ServerCallReply();
        }

        /// <summary>
        /// A row per affiliate of "webmasterPersonal": his full name, the sum of his revenue
        /// adjustments, and his balance: that sum less his chargebacks.
        /// </summary>
        private IReadOnlyList<object> ListWebmasterSummaries(TWebmasterSummaryInfoFilter filter)
        {
            return store.List<TWebmasterPersonal>(WEBMASTER_PERSONAL, null)
                .Where(row => HasText(row.webmaster?.login, filter.login) && AnyOf(row.webmaster?.guid, filter.webmasters))
                .Select(Summary)
                .ToList<object>();
        }

        private TWebmasterSummaryInfo Summary(TWebmasterPersonal personal)
        {
            var webmaster = personal.webmaster;
            var adjustments = store.List<TAccAffAdjustment>(AFFILIATE_ADJUSTMENTS, null).Where(row => row.webmaster?.guid?.value == webmaster.guid.value).ToList();
            var chargebacks = store.List<TWebmasterChargeback>(AFFILIATE_CHARGEBACKS, null).Where(row => row.webmaster?.guid?.value == webmaster.guid.value);
            var wallet = adjustments.FirstOrDefault()?.amount?.walletType ?? store.Rows("options").FirstOrDefault()?["defaultWalletId"]?.ToObject<TGuid>();
            var sum = adjustments.Sum(row => Number(row.amount?.value));
            Func<decimal, TMoney> money = value => new TMoney { value = new TDecimal { value = value.ToString(CultureInfo.InvariantCulture) }, walletType = wallet };
            return new TWebmasterSummaryInfo
            {
                guid = webmaster.guid,
                webmaster = webmaster,
                fullName = string.Join(" ", new[] { personal.firstName, personal.lastName }.Where(name => !string.IsNullOrEmpty(name))),
                balance = money(sum - chargebacks.Sum(row => Number(row.amount?.value))),
                adjustments = money(sum)
            };
        }

        /// <summary>
        /// Keeps the adjustment of a known affiliate; the adjustment and the affiliate's new summary
        /// come back.
        /// </summary>
        private ServerCallReply SetWebmasterAdjustment(TGuid webmasterId, TMoney amount, string comment)
        {
            var personal = store.List<TWebmasterPersonal>(WEBMASTER_PERSONAL, null).FirstOrDefault(row => row.webmaster?.guid?.value == webmasterId?.value);
            var webmaster = personal?.webmaster;
            if (webmaster == null || DecimalOf(amount?.value) == null)
            {
                return Refuse(webmaster == null ? "NOT_FOUND" : "WRONG_AMOUNT");
            }

            var adjustment = store.Save(AFFILIATE_ADJUSTMENTS, new TAccAffAdjustment { webmaster = webmaster, amount = amount, comment = comment, date = DateTime.UtcNow });
            return new ServerCallReply(changedObjects: new object[] { adjustment, Summary(personal) });
        }

        /// <summary>
        /// A new affiliate gets his account, and his login must be free; his campaign is kept with
        /// the campaigns. The stored data comes back.
        /// </summary>
        private ServerCallReply SaveWebmasterPersonal(TWebmasterPersonal personal)
        {
            var rows = store.List<TWebmasterPersonal>(WEBMASTER_PERSONAL, null);
            if (personal.webmaster?.guid == null)
            {
                if (string.IsNullOrWhiteSpace(personal.webmaster?.login)
                    || rows.Any(row => string.Equals(row.webmaster?.login, personal.webmaster.login, StringComparison.OrdinalIgnoreCase)))
                {
                    return Refuse("LOGIN_IS_TAKEN");
                }

                personal.guid = null;
                personal.webmaster.guid = new TGuid { value = Guid.NewGuid().ToString() };
                personal.webmaster.status = ConstantOf("userStatuses", "enabled");
            }
            else if (rows.All(row => row.guid?.value != personal.guid?.value))
            {
                return Refuse("NOT_FOUND");
            }

            if (personal.refCampaign != null)
            {
                personal.refCampaign.webMaster = personal.webmaster;
                personal.refCampaign = store.Save(CAMPAIGNS, personal.refCampaign);
            }

            return new ServerCallReply(changedObjects: new object[] { store.Save(WEBMASTER_PERSONAL, personal) });
        }

        /// <summary>
        /// The affiliates' personal data, each with his campaign as the campaigns hold it.
        /// </summary>
        private IReadOnlyList<object> ListWebmasterPersonal(TWebmasterPersonalFilter filter)
        {
            var rows = OfWebmasters<TWebmasterPersonal>(WEBMASTER_PERSONAL, filter.webmasters, row => row.webmaster);
            foreach (var row in rows.Cast<TWebmasterPersonal>().Where(row => row.refCampaign?.guid != null))
            {
                row.refCampaign = store.Get<TCampaign>(CAMPAIGNS, row.refCampaign.guid) ?? row.refCampaign;
            }

            return rows;
        }

        private IReadOnlyList<object> OfWebmasters<T>(string table, TGuid[] webmasters, Func<T, TWebmaster> webmasterOf) where T : TBaseTransportObject
        {
            return store.List<T>(table, null).Where(row => AnyOf(webmasterOf(row)?.guid, webmasters)).ToList<object>();
        }

        /// <summary>
        /// The id of a constant of the data file.
        /// </summary>
        private TGuid ConstantOf(string group, string name)
        {
            return store.Rows("constants").Where(row => (string)row["group"] == group && (string)row["name"] == name)
                .Select(row => row["guid"].ToObject<TGuid>()).FirstOrDefault();
        }

        private static bool AnyOf(TGuid id, TGuid[] ids)
        {
            return ids == null || ids.Any(candidate => candidate?.value == id?.value);
        }

        private static bool HasText(string value, string mask)
        {
            return string.IsNullOrEmpty(mask) || (value ?? string.Empty).IndexOf(mask, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static bool LoginMatches<T>(string value, TUploadFilterValues<T> condition)
        {
            if (condition == null)
            {
                return true;
            }

            if (condition.values != null)
            {
                return condition.values.Any(item => string.Equals(Convert.ToString(item, CultureInfo.InvariantCulture), value, StringComparison.OrdinalIgnoreCase));
            }

            return condition.value == null || HasText(value, Convert.ToString(condition.value, CultureInfo.InvariantCulture));
        }

        private static bool DateInRange(DateTime? date, TDateTimeRange range)
        {
            return range == null || (date.HasValue && (range.from == null || date >= range.from) && (range.to == null || date <= range.to));
        }
    }
}
