/*
 * Converts poker table group settings between the transport form TPokerTableGroup and the
 * PokerTableGroupSetting model, in both directions. The constructor reads the transport's settings
 * and looks up the game in the per-server session data. It fills PokerTableGroupSetting, then
 * branches on the game's meta type to add either regular poker fields, with bomb pot settings, or
 * Chinese poker fields. CreateTransport goes the other way: it copies the model's fields into a
 * new TPokerTableGroupSettings and hands the ante and game-specific parameters to
 * GetAnteAndSpecificParamsOfTransport. Both directions rely on the same server's session data
 * cache and on PokerTableAttributeEnumConverter, so attribute ids and game names must resolve
 * against that server's constants.
 */
using System;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game.TeenPattiSettingMaximum;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups.Transport
{
    /// <summary>
    /// Each instance holds one converted PokerTableGroupSetting, while the static CreateTransport
    /// works without an instance.
    /// </summary>
    internal class PokerTableGroupTransportConverter
    {
        /// <summary>
        /// The constructor is protected, so only derived types can build the model from a
        /// transport; the whole result is assembled here and exposed through
        /// PokerTableGroupSetting.
        /// </summary>
        protected PokerTableGroupTransportConverter(TPokerTableGroup tableGroup, IServer server)
        {
            var tableGroupSettings = tableGroup.settings;
            // Session data for this server supplies both the attribute constants and the games
            // config used below.
            var blSessionData = SessionDataCache.Instance[server];
            var pokerTableAttributes = blSessionData.Constants.PokerTableAttributes;

            // The game named in the settings decides which branch of the switch runs, and that
            // name has to be a key of this server's games dictionary.
            var pokerGame = blSessionData.GamesConfig.GamesDictionary[tableGroupSettings.gameName];
            // Keys are language objects built from each transport name's language, so the model
            // keeps every translation alongside the single server-localized Name set below.
            var localizedName = tableGroupSettings.names
                .ToDictionary(name => name.language.Create(), name => name.value);

            PokerTableGroupSetting = new PokerTableGroupSetting(localizedName)
            {
                Id = tableGroupSettings.guid.GetBaseGUID(),
                SharedType = tableGroupSettings.shareType.GetBaseGUID(),
                RakeStructureId = tableGroupSettings.rakeStructureId.GetBaseGUID(),
                Name = tableGroupSettings.names.GetLocalizedString(server),
                AccessRuleId = tableGroupSettings.accessRule.GetBaseGUID(),
                HideTable = tableGroupSettings.hideIfPlayerDoesntPassRule,
                ReconnectionAccessRuleId = tableGroupSettings.reconnectionAccessRule.GetBaseGUID(),
                GameName = tableGroupSettings.gameName,
                Seats = tableGroupSettings.seats,
                InitialTimeBank = TimeSpan.FromMilliseconds(tableGroupSettings.initialTimeBank),
                AdditionalTimeBank = TimeSpan.FromMilliseconds(tableGroupSettings.additionalTimeBank),
                BuyIn = tableGroupSettings.minBuyIn.GetDecimalRange(tableGroupSettings.maxBuyIn),
                Cap = tableGroupSettings.cap.GetDecimal(),
                MinOpenTables = tableGroupSettings.minOpenTables,
                MaxOpenTables = tableGroupSettings.maxOpenTables,
                MinAvailableTables = tableGroupSettings.minAvailableTables,
                Password = tableGroupSettings.password,
                ChatAccessibility = tableGroupSettings.chatAccessibility.GetBaseGUID(),
                Active = tableGroupSettings.active,
                MaxEntries = tableGroupSettings.maxEntries
            };

            // Tags and attributes stay unset when the transport leaves them null; CreateTransport
            // in turn sends null for an empty tag list, so both sides treat null as no tags.
            if (tableGroupSettings.tags != null)
                PokerTableGroupSetting.SetTags(tableGroupSettings.tags);

            if (tableGroupSettings.attributes != null)
            {
                // Attribute GUIDs are turned into enum values through this server's
                // PokerTableAttributes constants, and CreateTransport maps them back with
                // CreateIdsList on the same converter type.
                var pokerTableAttributesList =
                    new PokerTableAttributeEnumConverter(pokerTableAttributes)
                        .CreateEnumList(tableGroupSettings.attributes);

                PokerTableGroupSetting.SetPokerTableAttributes(pokerTableAttributesList);
            }

            // Only the Poker and ChinesePoker meta types are accepted, and anything else aborts
            // construction with the settings in the message. Fields belonging to the branch that
            // does not run keep their default values.
            switch (pokerGame.GameMetaType)
            {
                case GameMetaType.Poker:
                    SetPokerSettings(tableGroupSettings, blSessionData.Constants.ClubGameTypes);
                    // Bomb pot settings are read only for regular poker; if the transport object
                    // is missing, the property stays null.
                    PokerTableGroupSetting.BombPotSettings =
                        tableGroupSettings.bombPotSettings is {} transport
                            ? BombPotSettingsTransportConverter.Create(transport)
                            : null;
                    break;
                case GameMetaType.ChinesePoker:
                    SetChinesePokerSettings(tableGroupSettings);
                    break;
                default:
                    throw new TorsatraException($"Unsupported table group: {tableGroupSettings}");
            }
        }

        public PokerTableGroupSetting PokerTableGroupSetting { get; }

        /// <summary>
        /// Copies the Chinese poker scoring types and street timeouts; these timeouts go through
        /// GetTimeSpan rather than the millisecond conversion used for the time banks.
        /// </summary>
        private void SetChinesePokerSettings(TPokerTableGroupSettings tableGroup)
        {
            PokerTableGroupSetting.PointScore = tableGroup.pointScore.GetDecimal();
            PokerTableGroupSetting.ScoringType = tableGroup.scoringType.GetBaseGUID();
            PokerTableGroupSetting.RoyaltyType = tableGroup.royaltyType.GetBaseGUID();
            PokerTableGroupSetting.FantasyType = tableGroup.fantasyType.GetBaseGUID();
            PokerTableGroupSetting.FantasyTimeout = tableGroup.fantasyTimeout.GetTimeSpan();
            PokerTableGroupSetting.FirstStreetTimeout = tableGroup.firstStreetTimeout.GetTimeSpan();
            PokerTableGroupSetting.NextStreetTimeout = tableGroup.nextStreetTimeout.GetTimeSpan();
        }

        /// <summary>
        /// Fills the regular poker fields, then decides ante and stake. Seka21 tables carry their
        /// ante as the stake inside TSeka21Params and get no Stake range.
        /// </summary>
        private void SetPokerSettings(TPokerTableGroupSettings tableGroup, BLClubGameTypes clubGameTypes)
        {
            PokerTableGroupSetting.TimeToLayoutCards = tableGroup.timeToLayoutCards;
            PokerTableGroupSetting.JackpotName = tableGroup.jackpotName;
            PokerTableGroupSetting.MaxEntryPerPlayer = tableGroup.maxEntriesPerPlayer;
            // The transport keeps this timeout in whole milliseconds, so a value of 15000 becomes
            // a 15-second TimeSpan.
            PokerTableGroupSetting.ActionTimeout = TimeSpan.FromMilliseconds(tableGroup.actionTimeout);
            PokerTableGroupSetting.AnteForAllMixedGames = tableGroup.anteForAllMixedGames;
            PokerTableGroupSetting.JackpotId = tableGroup.jackpotId.GetBaseGUID();
            PokerTableGroupSetting.BlindPosition = tableGroup.blindPosition.GetBaseGUID();
            PokerTableGroupSetting.AllInCashoutFee = tableGroup.allInCashoutFee.GetDecimal();

            // Teen Patti parameters are recognised by the runtime type of specificParams, not by
            // the game type.
            if (tableGroup.specificParams is TTeenPattiGameParams teenPattiGameParam)
                PokerTableGroupSetting.TeenPattiGameParams = new TeenPattiGameParams(teenPattiGameParam);

            // The Seka21 check uses the game type carried inside specificParams, not the games
            // config. If that type is Seka21 but the object is not TSeka21Params, the code falls
            // through and reads ante and stake from the general fields.
            if ((tableGroup.specificParams?.gameType).GetBaseGUID() is {} gameType && gameType.Equals(clubGameTypes.Seka21))
            {
                if (tableGroup.specificParams is TSeka21Params seka21Params)
                {
                    // Returning here skips Stake, so a Seka21 table keeps a null Stake and takes
                    // its ante only from seka21Params.stake.
                    PokerTableGroupSetting.Ante = seka21Params.stake.GetDecimal();
                    return;
                }
            }

            PokerTableGroupSetting.Ante = tableGroup.ante.GetDecimal();
            PokerTableGroupSetting.Stake = tableGroup.lowStake.GetDecimalRange(tableGroup.highStake);
        }

        /// <summary>
        /// Builds a new transport from the model. The object initializer and the later assignments
        /// set several of the same fields, and the last assignment of each field is the value that
        /// gets sent.
        /// </summary>
        public static TPokerTableGroup CreateTransport(
            PokerTableGroupSetting pokerTableGroupSetting,
            BLPokerTableAttributes pokerTableAttributes,
            BLSharedTypes sharedTypes,
            IServer server)
        {
            var tableGroupSettings = new TPokerTableGroupSettings
            {
                attributes = new PokerTableAttributeEnumConverter(pokerTableAttributes)
                    .CreateIdsList(pokerTableGroupSetting.PokerTableAttributes)
                    .PrepareGuidArray(),
                active = pokerTableGroupSetting.Active,
                gameName = pokerTableGroupSetting.GameName,
                cap = pokerTableGroupSetting.Cap.PrepareMoney(),
                minOpenTables = pokerTableGroupSetting.MinOpenTables,
                maxOpenTables = pokerTableGroupSetting.MaxOpenTables,
                minAvailableTables = pokerTableGroupSetting.MinAvailableTables,
                shareType = sharedTypes.Local.PrepareGuid()
            };

            var namesDictionary = pokerTableGroupSetting.Names
                .ToDictionary(name => name.Key, name => name.Value);
            tableGroupSettings.names = namesDictionary.PrepareLocalizedStrings();

            tableGroupSettings.seats = pokerTableGroupSetting.Seats;
            // Casting TotalMilliseconds to int drops any fraction, so 1.5 ms is sent as 1.
            tableGroupSettings.initialTimeBank = (int) pokerTableGroupSetting.InitialTimeBank.TotalMilliseconds;
            tableGroupSettings.additionalTimeBank = (int) pokerTableGroupSetting.AdditionalTimeBank.TotalMilliseconds;
            tableGroupSettings.accessRule = pokerTableGroupSetting.AccessRuleId.PrepareGuid();
            tableGroupSettings.hideIfPlayerDoesntPassRule = pokerTableGroupSetting.HideTable;
            tableGroupSettings.reconnectionAccessRule = pokerTableGroupSetting.ReconnectionAccessRuleId.PrepareGuid();
            tableGroupSettings.chatAccessibility = pokerTableGroupSetting.ChatAccessibility.PrepareGuid();
            tableGroupSettings.rakeStructureId = pokerTableGroupSetting.RakeStructureId.PrepareGuid();
            tableGroupSettings.password = pokerTableGroupSetting.Password.PrepareString();
            // An empty tag collection is sent as null rather than as an empty array.
            tableGroupSettings.tags = pokerTableGroupSetting.Tags.Any()
                ? pokerTableGroupSetting.Tags.ToArray()
                : null;

            // Stake and BuyIn are optional ranges; when one is null, both of its transport bounds
            // are null.
            tableGroupSettings.highStake = pokerTableGroupSetting.Stake?.To.PrepareMoney();
            tableGroupSettings.lowStake = pokerTableGroupSetting.Stake?.From.PrepareMoney();

            tableGroupSettings.anteForAllMixedGames = pokerTableGroupSetting.AnteForAllMixedGames;
            tableGroupSettings.maxEntriesPerPlayer = pokerTableGroupSetting.MaxEntryPerPlayer;
            tableGroupSettings.actionTimeout = (int) pokerTableGroupSetting.ActionTimeout.TotalMilliseconds;
            tableGroupSettings.jackpotId = pokerTableGroupSetting.JackpotId.PrepareGuid();
            tableGroupSettings.allInCashoutFee = pokerTableGroupSetting.AllInCashoutFee.PrepareDecimal();
            tableGroupSettings.blindPosition = pokerTableGroupSetting.BlindPosition.PrepareGuid();
            tableGroupSettings.timeToLayoutCards = pokerTableGroupSetting.TimeToLayoutCards;
            tableGroupSettings.jackpotName = pokerTableGroupSetting.JackpotName;
            tableGroupSettings.minBuyIn = pokerTableGroupSetting.BuyIn?.From.PrepareMoney();
            tableGroupSettings.maxBuyIn = pokerTableGroupSetting.BuyIn?.To.PrepareMoney();
            // Chinese poker fields are written for every game, whatever its meta type.
            tableGroupSettings.pointScore = pokerTableGroupSetting.PointScore.PrepareMoney();
            tableGroupSettings.scoringType = pokerTableGroupSetting.ScoringType.PrepareGuid();
            tableGroupSettings.royaltyType = pokerTableGroupSetting.RoyaltyType.PrepareGuid();
            tableGroupSettings.fantasyType = pokerTableGroupSetting.FantasyType.PrepareGuid();
            tableGroupSettings.fantasyTimeout = pokerTableGroupSetting.FantasyTimeout.PrepareMilliseconds();
            tableGroupSettings.firstStreetTimeout = pokerTableGroupSetting.FirstStreetTimeout.PrepareMilliseconds();
            tableGroupSettings.nextStreetTimeout = pokerTableGroupSetting.NextStreetTimeout.PrepareMilliseconds();
            tableGroupSettings.shareType = pokerTableGroupSetting.SharedType.PrepareGuid();
            tableGroupSettings.guid = pokerTableGroupSetting.Id.PrepareGuid();
            tableGroupSettings.attributes = new PokerTableAttributeEnumConverter(
                    pokerTableAttributes)
                .CreateIdsList(pokerTableGroupSetting.PokerTableAttributes)
                .PrepareGuidArray();
            tableGroupSettings.active = pokerTableGroupSetting.Active;
            tableGroupSettings.gameName = pokerTableGroupSetting.GameName;
            tableGroupSettings.cap = pokerTableGroupSetting.Cap.PrepareMoney();
            tableGroupSettings.minOpenTables = pokerTableGroupSetting.MinOpenTables;
            tableGroupSettings.maxOpenTables = pokerTableGroupSetting.MaxOpenTables;
            tableGroupSettings.minAvailableTables = pokerTableGroupSetting.MinAvailableTables;
            // This runs after the assignment from SharedType, so the sent shareType is the local
            // shared type whatever the model's SharedType holds.
            tableGroupSettings.shareType = sharedTypes.Local.PrepareGuid();
            tableGroupSettings.seats = pokerTableGroupSetting.Seats;
            tableGroupSettings.initialTimeBank = (int) pokerTableGroupSetting.InitialTimeBank.TotalMilliseconds;
            tableGroupSettings.additionalTimeBank = (int) pokerTableGroupSetting.AdditionalTimeBank.TotalMilliseconds;
            tableGroupSettings.accessRule = pokerTableGroupSetting.AccessRuleId.PrepareGuid();
            tableGroupSettings.hideIfPlayerDoesntPassRule = pokerTableGroupSetting.HideTable;
            tableGroupSettings.reconnectionAccessRule = pokerTableGroupSetting.ReconnectionAccessRuleId.PrepareGuid();
            tableGroupSettings.chatAccessibility = pokerTableGroupSetting.ChatAccessibility.PrepareGuid();
            tableGroupSettings.rakeStructureId = pokerTableGroupSetting.RakeStructureId.PrepareGuid();
            tableGroupSettings.password = pokerTableGroupSetting.Password.PrepareString();
            tableGroupSettings.maxEntries = pokerTableGroupSetting.MaxEntries;
            // Null bomb pot settings stay null in the transport.
            tableGroupSettings.bombPotSettings = pokerTableGroupSetting.BombPotSettings is {} blSettings
                ? BombPotSettingsTransportConverter.ConvertToTransport(blSettings)
                : null;

            (tableGroupSettings.ante, tableGroupSettings.specificParams) =
                GetAnteAndSpecificParamsOfTransport(pokerTableGroupSetting, server);

            // The same Id fills the group's guid both on this wrapper and inside its settings.
            var tableGroup = new TPokerTableGroup
            {
                guid = pokerTableGroupSetting.Id.PrepareGuid(),
                settings = tableGroupSettings
            };

            return tableGroup;
        }

        /// <summary>
        /// Mirrors the Seka21 and Teen Patti handling of SetPokerSettings, but keys on the game
        /// type from the games config. For Seka21 the ante moves into TSeka21Params.stake and the
        /// top-level ante is null, so Ante 5 gives (null, stake 5). Teen Patti returns the ante
        /// plus its own params, or null params if the model has none. Any other game returns the
        /// ante and no specific params.
        /// </summary>
        private static (TMoney ante, TPokerTableSpecificParams specificParams)
            GetAnteAndSpecificParamsOfTransport(PokerTableGroupSetting pokerTableGroupSetting, IServer server)
        {
            var blSessionData = SessionDataCache.Instance[server];
            var clubGameTypes = blSessionData.Constants.ClubGameTypes;

            // This is the same lookup as in the constructor, so the model's GameName must exist in
            // this server's games dictionary.
            var pokerGame = blSessionData.GamesConfig.GamesDictionary[pokerTableGroupSetting.GameName];

            var ante = pokerTableGroupSetting.Ante.PrepareMoney();
            if (pokerGame.GameType.Equals(clubGameTypes.Seka21))
            {
                var seka21Params = new TSeka21Params
                {
                    gameType = pokerGame.GameType.PrepareGuid(),
                    stake = ante
                };
                return (null, seka21Params);
            }

            if (pokerGame.GameType.Equals(clubGameTypes.TeenPatti))
                return (ante, pokerTableGroupSetting.TeenPattiGameParams?.CreateTransport());
            return (ante, null);
        }
    }
}
