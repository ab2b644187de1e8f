// Stands in for the operator's game server: the tournament money adjustments of the Games/Tournaments/Poker area.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Stubs.Server
{
    public partial class GameServer
    {
        private const string TOURNAMENT_MONEY_ADJUSTMENTS = "tournamentMoneyAdjustments";

        private const string WINDFALL_SETTINGS = "pokerWindfallSettings";

        private const string LEVELS_STRUCTURES = "pokerLevelsStructures";

        private const string SETTING_STATUS_ACTIVE = "setting-status-active";

        private const string SETTING_STATUS_VIRGIN = "setting-status-virgin";

        private const string TM_DEPOSIT = "tournament-money-change-type-deposit";

        private const string TM_WITHDRAWAL = "tournament-money-change-type-withdrawal";

        /// <summary>
        /// Answers the Games/Tournaments/Poker area's calls: a tournament money adjustment of
        /// players (one row per player in "tournamentMoneyAdjustments", a deposit for a positive
        /// amount, a withdrawal for a negative one), the adjustments list by its filter, and the payout
        /// tables list (the tables the Tournaments area keeps, by kind), and the Sit'n'Go settings list;
        /// the poker windfall settings ("pokerWindfallSettings") and their list by name and statuses,
        /// and the levels structures of each kind of tournament ("pokerLevelsStructures", by their
        /// "tournamentType").
        /// </summary>
        private void AnswerPoker()
        {
            reports.Add(typeof(TTournamentMoneyAdjustmentFilter), filter => ListTournamentMoneyAdjustments((TTournamentMoneyAdjustmentFilter)filter));
            reports.Add(typeof(TPayoutStructureItemsFilter), filter => store.List<TPayoutStructure>(PAYOUT_TABLES, filter).Select(ToPayoutTableItem).ToList<object>());
            reports.Add(typeof(TSitNGoSettingsFilter), filter => ListSitNGoSettings((TSitNGoSettingsFilter)filter));
            methods.Add(MethodIdCM.SET_PLAYER_TOURNAMENT_MONEY_ADJUSTMENT.Name, args => AdjustTournamentMoney((TAdjustTournamentMoneyArgs)args[0]));
            AnswerGet<TPokerWindfallSettings>(MethodIdCM.GET_POKER_WINDFALL_SETTINGS, WINDFALL_SETTINGS);
            AddReport<TPokerWindfallSettingsFilter, TPokerWindfallSettings>(WINDFALL_SETTINGS);
            methods.Add(MethodIdCM.SAVE_POKER_WINDFALL_SETTINGS.Name, args => SaveWindfallSettings((TPokerWindfallSettings)args[0]));
            methods.Add(MethodIdCM.GET_POKER_LEVELS_STRUCTURES.Name,
                args => new ServerCallReply(store.List<TPokerLevelsStructureItem>(LEVELS_STRUCTURES, new { tournamentType = (string)args[0] }).ToList<object>()));
        }

        /// <summary>
        /// Refuses an amount of zero, no players, or a player the store does not know (then no row
        /// is kept); else keeps one adjustment per player, made by the admin logged in.
        /// </summary>
        private ServerCallReply AdjustTournamentMoney(TAdjustTournamentMoneyArgs args)
        {
            var amount = DecimalOf(args.amount?.value);
            if (amount == null || amount == 0 || args.playerGuids == null || args.playerGuids.Length == 0)
            {
                return Refuse("WRONG_AMOUNT_OR_PLAYERS");
            }

            var players = args.playerGuids.Select(guid => store.Get<TPlayer>("players", guid)).ToList();
            if (players.Any(player => player == null))
            {
                return Refuse("PLAYER_NOT_FOUND");
            }

            var saved = players.Select(player => (object)store.Save(TOURNAMENT_MONEY_ADJUSTMENTS, new TTournamentMoneyAdjustment
            {
                player = player,
                face = (string)store.Rows("players").First(row => (string)row["guid"]?["value"] == player.guid.value)["face"],
                type = new TGuid { value = amount > 0 ? TM_DEPOSIT : TM_WITHDRAWAL },
                amount = args.amount,
                comment = args.comment,
                initiator = loggedIn?.login,
                date = DateTime.Now
            })).ToArray();
            return new ServerCallReply(changedObjects: saved);
        }

        /// <summary>
        /// The adjustments that match the filter: the period, the players, the wallets, the kinds of change, the
        /// amount range, the initiators' logins, the sites, and the player's login (a mask, or any of
        /// the uploaded logins exactly) and short ID.
        /// </summary>
        private IReadOnlyList<object> ListTournamentMoneyAdjustments(TTournamentMoneyAdjustmentFilter filter)
        {
            return store.List<TTournamentMoneyAdjustment>(TOURNAMENT_MONEY_ADJUSTMENTS, null)
                .Where(row => (filter.period?.from == null || row.date >= filter.period.from)
                              && (filter.period?.to == null || row.date <= filter.period.to)
                              && AnyOrAll(filter.players, row.player?.guid)
                              && AnyOrAll(filter.wallets, row.amount?.walletType)
                              && AnyOrAll(filter.type, row.type)
                              && (filter.amount?.from == null || DecimalOf(row.amount?.value) >= DecimalOf(filter.amount.from))
                              && (filter.amount?.to == null || DecimalOf(row.amount?.value) <= DecimalOf(filter.amount.to))
                              && (filter.initiators == null || filter.initiators.Length == 0
                                  || filter.initiators.Any(initiator => HasText(row.initiator, initiator.login)))
                              && (filter.faces == null || filter.faces.Length == 0 || filter.faces.Contains(row.face))
                              && UploadMatches(row.player?.account, filter.login, HasText)
                              && UploadMatches(row.player?.shortId, filter.shortId, (shortId, value) => shortId == value))
                .ToList<object>();
        }

        /// <summary>
        /// The Sit'n'Go settings the Tournaments area keeps that match the filter's name and statuses,
        /// each with its game, its payout table's name and what a rebuy and an add-on cost (none without one).
        /// </summary>
        private IReadOnlyList<object> ListSitNGoSettings(TSitNGoSettingsFilter filter)
        {
            return store.List<TTournamentSetting>(TOURNAMENT_SETTINGS, new { filter.name, filter.status })
                .Where(setting => setting.tourneyType?.value == "tourney-type-sit-and-go")
                .Select(setting => new TPokerTournamentSettings
                {
                    guid = setting.guid,
                    name = setting.name,
                    status = setting.status,
                    seriesId = setting.seriesId,
                    walletType = setting.walletType,
                    game = setting.gameName,
                    buyIn = setting.buyIn,
                    fee = setting.fee,
                    rebuyCost = Cost(setting.rebuyChips, setting.rebuyPrizeFee, setting.rebuyFee),
                    addonCost = Cost(setting.addonChips, setting.addonPrizeFee, setting.addonFee),
                    guaranteedPrize = setting.guaranteedPrize,
                    chipsPerPlayer = setting.chipsPerPlayer,
                    payoutTableName = setting.payoutTableId == null ? null : store.Get<TPayoutStructure>(PAYOUT_TABLES, setting.payoutTableId)?.name
                })
                .ToList<object>();
        }

        /// <summary>
        /// What a rebuy or an add-on costs: its prize part plus its fee; none while it gives no chips.
        /// </summary>
        private static TDecimal Cost(TDecimal chips, TDecimal prizeFee, TDecimal fee)
        {
            return Number(chips) == 0 ? null : new TDecimal { value = (Number(prizeFee) + Number(fee)).ToString(CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// Keeps a new windfall setting (one without a guid) as a virgin one with a new guid, and a
        /// changed one with its kept status. An unknown setting is refused, and so is a change of an
        /// active one (only virgin and closed settings may change).
        /// </summary>
        private ServerCallReply SaveWindfallSettings(TPokerWindfallSettings setting)
        {
            if (setting.guid?.value == null)
            {
                setting.status = new TGuid { value = SETTING_STATUS_VIRGIN };
                return new ServerCallReply(changedObjects: new object[] { store.Save(WINDFALL_SETTINGS, setting) });
            }

            var kept = store.Get<TPokerWindfallSettings>(WINDFALL_SETTINGS, setting.guid);
            if (kept == null)
            {
                return Refuse("NOT_FOUND");
            }

            if (kept.status?.value == SETTING_STATUS_ACTIVE)
            {
                return Refuse("WINDFALL_SETTINGS_ARE_ACTIVE");
            }

            setting.status = kept.status;
            return new ServerCallReply(changedObjects: new object[] { store.Save(WINDFALL_SETTINGS, setting) });
        }

        private static decimal? DecimalOf(TDecimal value)
        {
            return value?.value == null ? (decimal?)null : decimal.Parse(value.value, CultureInfo.InvariantCulture);
        }

        private static bool AnyOrAll(TGuid[] choice, TGuid value)
        {
            return choice == null || choice.Length == 0 || choice.Any(item => item?.value == value?.value);
        }

        /// <summary>
        /// An uploaded list matches its values exactly; else a typed value matches as match says.
        /// </summary>
        private static bool UploadMatches<T>(T field, TUploadFilterValues<T> condition, Func<T, T, bool> match)
        {
            if (condition?.values != null)
            {
                return condition.values.Contains(field);
            }

            return condition == null || condition.value == null || match(field, condition.value);
        }
    }
}
