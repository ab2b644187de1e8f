/*
 * Turns a poker windfall setting received from the server into the editor's PokerWindfallSetting,
 * and turns an edited setting back into TPokerWindfallSettings for sending. The constructor does
 * the inbound mapping once and keeps the result in Value, together with the status, which only
 * travels inbound. ConvertToTransport is the static outbound mapping and needs no instance. Both
 * directions follow the same unit rules: durations as milliseconds, identifiers through
 * GetBaseGUID and PrepareGuid, amounts through TDecimal, and the pocket as the text of its enum
 * member. The deal-making helpers are public and static, so other tournament settings can use
 * them, and both replace a missing deal-making block with a default one.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Tickets;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Transport
{
    /// <summary>
    /// Builds a poker windfall setting from the server's TPokerWindfallSettings (Value, with the
    /// setting's status) and back. Time spans travel as milliseconds, the pocket by its name.
    /// </summary>
    internal class PokerWindfallSettingTransportConverter
    {
        /// <summary>
        /// Maps the transport into a fresh setting field by field. Durations are whole milliseconds
        /// on the wire, so a levelLength of 90000 becomes a LevelLength of 1 minute 30 seconds.
        /// </summary>
        public PokerWindfallSettingTransportConverter(TPokerWindfallSettings transport, IServer server)
        {
            // Status is kept beside Value rather than on the setting, because ConvertToTransport
            // never sends it; this is the only place it is set.
            Status = transport.status.GetBaseGUID();
            // Nullable parts keep their absence: bomb pot settings and the pocket stay null when
            // missing. A present pocket is read with Enum.Parse, which throws on text it cannot
            // map to PocketType and so fails the whole conversion. Amounts go through GetDecimal,
            // so a missing amount arrives as 0 rather than null. TicketsSettings is built only
            // when tournament tickets are allowed, with the windfall tourney type, false and
            // DoNotUse fixed here, so only the unregistration policy comes from the server, cast
            // from its integer. Deal making is never null afterward, because
            // CreateDealMakingSettings fills in a default.
            Value = new PokerWindfallSetting
            {
                Id = transport.guid.GetBaseGUID(),
                Name = transport.name,
                GameName = transport.gameName,
                Seats = transport.seats,
                BlindPosition = transport.blindPosition.GetBaseGUID(),
                LevelLength = TimeSpan.FromMilliseconds(transport.levelLength),
                SeatingPeriod = TimeSpan.FromMilliseconds(transport.seatingPeriod),
                LevelsStructureId = transport.levelsStructureId.GetBaseGUID(),
                PointsStructureId = transport.pointsStructureId.GetBaseGUID(),
                ScoringType = transport.scoringType.GetBaseGUID(),
                RoyaltyType = transport.royaltyType.GetBaseGUID(),
                FantasyType = transport.fantasyType.GetBaseGUID(),
                ActionTimeout = TimeSpan.FromMilliseconds(transport.actionTimeout),
                FirstStreetTimeout = TimeSpan.FromMilliseconds(transport.firstStreetTimeout),
                NextStreetTimeout = TimeSpan.FromMilliseconds(transport.nextStreetTimeout),
                FantasyTimeout = TimeSpan.FromMilliseconds(transport.fantasyTimeout),
                InitialTimeBank = TimeSpan.FromMilliseconds(transport.initialTimeBank),
                AdditionalTimeBank = TimeSpan.FromMilliseconds(transport.additionalTimeBank),
                Flipout = transport.flipout,
                AllInOrFold = transport.allInOrFold,
                BombPotSettings = transport.bombPotSettings == null ? null : BombPotSettingsTransportConverter.Create(transport.bombPotSettings),
                WalletId = transport.walletType.GetBaseGUID(),
                PocketType = transport.pocket == null ? (PocketType?)null : (PocketType)Enum.Parse(typeof(PocketType), transport.pocket.value),
                BuyIn = GetDecimal(transport.buyIn),
                Fee = GetDecimal(transport.fee),
                JackpotFee = GetDecimal(transport.jackpotFee),
                BountyJackpotFee = GetDecimal(transport.bountyJackpotFee),
                ChipsPerPlayer = GetDecimal(transport.chipsPerPlayer),
                MaxEntriesPerPlayer = transport.maxEntriesPerPlayer,
                AllowCash = transport.allowCash,
                AllowTournamentMoney = transport.allowTournamentMoney,
                AllowCompPoints = transport.allowCompPoints,
                AllowTournamentTickets = transport.allowTournamentTickets,
                TicketsSettings = transport.allowTournamentTickets
                    ? new TicketsSettings(TourneyTypes.Windfall, false, TicketAutoUsagePolicy.DoNotUse, (TicketUnregPolicy)transport.ticketsUnregPolicy)
                    : null,
                PayoutTableId = transport.payoutTableId.GetBaseGUID(),
                WindfallJackpotId = transport.windfallJackpotId.GetBaseGUID(),
                WindfallJackpotAmount = GetDecimal(transport.windfallJackpotAmount),
                JackpotId = transport.jackpotId.GetBaseGUID(),
                BountyJackpotId = transport.bountyJackpotId.GetBaseGUID(),
                DealMakingSettings = CreateDealMakingSettings(transport.dealMakingSettings),
                ShowRecentWinnersMinMultiplier = transport.showRecentWinnersMinMultiplier,
                ChatAccessibility = transport.chatAccessibility.GetBaseGUID(),
                AccessRule = transport.accessRule.GetBaseGUID(),
                ReconnectionAccessRule = transport.reconnectionAccessRule.GetBaseGUID(),
                HideTournamentChecked = transport.hideTournament
            };
        }

        /// <summary>
        /// Get-only, so it always holds the setting built in the constructor; that setting's own
        /// members can still be changed, as the option view-models do with JackpotId.
        /// </summary>
        public PokerWindfallSetting Value { get; }

        /// <summary>
        /// The setting's status (virgin, active, closed).
        /// </summary>
        public BLBaseGUID Status { get; }

        /// <summary>
        /// The transport of the setting; the status is the server's and is not sent.
        /// </summary>
        public static TPokerWindfallSettings ConvertToTransport(PokerWindfallSetting setting)
        {
            // Builds the wire object in the same field order as the constructor. The long cast
            // drops any fraction of a millisecond, so 1500.7 ms is sent as 1500. The pocket goes
            // as its enum member name, so the constructor's Enum.Parse can read it back. When
            // TicketsSettings is null the unregistration policy is sent as Denied. A null
            // DealMakingSettings is sent as the default block instead of null.
            return new TPokerWindfallSettings
            {
                guid = setting.Id.PrepareGuid(),
                name = setting.Name,
                gameName = setting.GameName,
                seats = setting.Seats,
                blindPosition = setting.BlindPosition.PrepareGuid(),
                levelLength = (long)setting.LevelLength.TotalMilliseconds,
                seatingPeriod = (long)setting.SeatingPeriod.TotalMilliseconds,
                levelsStructureId = setting.LevelsStructureId.PrepareGuid(),
                pointsStructureId = setting.PointsStructureId.PrepareGuid(),
                scoringType = setting.ScoringType.PrepareGuid(),
                royaltyType = setting.RoyaltyType.PrepareGuid(),
                fantasyType = setting.FantasyType.PrepareGuid(),
                actionTimeout = (long)setting.ActionTimeout.TotalMilliseconds,
                firstStreetTimeout = (long)setting.FirstStreetTimeout.TotalMilliseconds,
                nextStreetTimeout = (long)setting.NextStreetTimeout.TotalMilliseconds,
                fantasyTimeout = (long)setting.FantasyTimeout.TotalMilliseconds,
                initialTimeBank = (long)setting.InitialTimeBank.TotalMilliseconds,
                additionalTimeBank = (long)setting.AdditionalTimeBank.TotalMilliseconds,
                flipout = setting.Flipout,
                allInOrFold = setting.AllInOrFold,
                bombPotSettings = setting.BombPotSettings == null ? null : BombPotSettingsTransportConverter.ConvertToTransport(setting.BombPotSettings),
                walletType = setting.WalletId.PrepareGuid(),
                pocket = setting.PocketType == null ? null : new TGuid { value = setting.PocketType.Value.ToString() },
                buyIn = setting.BuyIn.PrepareDecimal(),
                fee = setting.Fee.PrepareDecimal(),
                jackpotFee = setting.JackpotFee.PrepareDecimal(),
                bountyJackpotFee = setting.BountyJackpotFee.PrepareDecimal(),
                chipsPerPlayer = setting.ChipsPerPlayer.PrepareDecimal(),
                maxEntriesPerPlayer = setting.MaxEntriesPerPlayer,
                allowCash = setting.AllowCash,
                allowTournamentMoney = setting.AllowTournamentMoney,
                allowCompPoints = setting.AllowCompPoints,
                allowTournamentTickets = setting.AllowTournamentTickets,
                ticketsUnregPolicy = (int)(setting.TicketsSettings?.UnregPolicy ?? TicketUnregPolicy.Denied),
                payoutTableId = setting.PayoutTableId.PrepareGuid(),
                windfallJackpotId = setting.WindfallJackpotId.PrepareGuid(),
                windfallJackpotAmount = setting.WindfallJackpotAmount.PrepareDecimal(),
                jackpotId = setting.JackpotId.PrepareGuid(),
                bountyJackpotId = setting.BountyJackpotId.PrepareGuid(),
                dealMakingSettings = CreateDealMakingTransport(setting.DealMakingSettings),
                showRecentWinnersMinMultiplier = setting.ShowRecentWinnersMinMultiplier,
                chatAccessibility = setting.ChatAccessibility.PrepareGuid(),
                accessRule = setting.AccessRule.PrepareGuid(),
                reconnectionAccessRule = setting.ReconnectionAccessRule.PrepareGuid(),
                hideTournament = setting.HideTournamentChecked
            };
        }

        /// <summary>
        /// Reads a missing TDecimal as 0, so null and zero amounts cannot be told apart after
        /// reading. It is used for every amount here and for the deal-making ratio.
        /// </summary>
        private static decimal GetDecimal(TDecimal value)
        {
            return value == null ? 0 : value.GetDecimal();
        }

        /// <summary>
        /// The transport of deal making (of a windfall or a tournament setting); none makes one that is off.
        /// </summary>
        public static TDealMakingSettings CreateDealMakingTransport(BLDealMakingSettings dealMaking)
        {
            // Only the local parameter is replaced, so the caller's reference stays as it was; the
            // default object supplies every field below.
            dealMaking = dealMaking ?? new BLDealMakingSettings();
            return new TDealMakingSettings
            {
                enabled = dealMaking.Enabled,
                icm = dealMaking.Icm,
                equal = dealMaking.Equal,
                byPlaces = dealMaking.ByPlaces,
                makeDealTimeoutMinutes = dealMaking.MakeDealTimeoutMinutes,
                proposedDealTimeoutSeconds = dealMaking.ProposedDealTimeoutSeconds,
                minPrizePoolBuyInRatio = dealMaking.MinPrizePoolBuyInRatio.PrepareDecimal()
            };
        }

        /// <summary>
        /// Deal making (of a windfall or a tournament setting) from its transport; none is off.
        /// </summary>
        public static BLDealMakingSettings CreateDealMakingSettings(TDealMakingSettings transport)
        {
            // A missing block yields a fresh default object, so callers can read its members
            // without a null check. A present block has each field copied, and a missing ratio is
            // read as 0 through GetDecimal.
            return transport == null
                ? new BLDealMakingSettings()
                : new BLDealMakingSettings
                {
                    Enabled = transport.enabled,
                    Icm = transport.icm,
                    Equal = transport.equal,
                    ByPlaces = transport.byPlaces,
                    MakeDealTimeoutMinutes = transport.makeDealTimeoutMinutes,
                    ProposedDealTimeoutSeconds = transport.proposedDealTimeoutSeconds,
                    MinPrizePoolBuyInRatio = GetDecimal(transport.minPrizePoolBuyInRatio)
                };
        }
    }
}
