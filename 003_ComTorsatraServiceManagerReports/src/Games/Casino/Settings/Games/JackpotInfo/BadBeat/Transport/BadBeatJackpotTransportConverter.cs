/*
 * Maps bad beat jackpots between the domain model and the transport layer in both directions
 * through extension methods. Reading goes from a TJackpot into its single bad beat settings entry
 * and then into fee, requirement and payout objects. Their constructors validate, so out-of-range
 * transport values throw during conversion. Writing turns the same objects back into transport
 * fields, making percents into doubles and nesting payout ranges per wallet. Each public method
 * builds its own SessionContext from the server for constants and for the payout factory.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;
using System.Collections.Generic;
using System.Linq;
using TLConverter = Com.Torsatra.ServiceManager.Reports.Common.TLConverter;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.Transport
{
    public static class BadBeatJackpotTransportConverter
    {
        public static BadBeatJackpot CreateBadBeatJackpot(this TJackpot jackpot, IServer server)
        {
            SessionContext context = new(server);

            var id = TLConverter.GetBaseGUID(jackpot.guid);
            var generalJackpotSettings = jackpot.CreateGeneralSettings();
            // Fails unless settings holds exactly one element and that element is a
            // TBadBeatJackpotSettings. Cast throws InvalidCastException on another type, and
            // Single throws on zero entries or on several.
            var transportSettings = jackpot.settings.Cast<TBadBeatJackpotSettings>().Single();
            var feeStructure = transportSettings.CreateFeeStructure();
            var requirements = transportSettings.CreateRequirements();
            var payoutSettings = transportSettings.CreatePayoutSettings(context);

            return new BadBeatJackpot(id, generalJackpotSettings, feeStructure, requirements, payoutSettings);
        }

        public static TJackpot ConvertToTransport(this BadBeatJackpot jackpot, IServer server)
        {
            SessionContext context = new(server);
            var generalSettings = jackpot.GeneralSettings;
            // The jackpot type is always the bad beat id from the session constants, whatever the
            // model holds.
            TJackpot transport = new()
            {
                guid = TLConverter.PrepareGuid(jackpot.Id),
                initialAmount = TLConverter.PrepareMoney(generalSettings.InitialAmount),
                name = generalSettings.Name,
                settings = new[] { jackpot.ConvertToSettingsTransport() },
                jackpotType = TLConverter.PrepareGuid(context.Constants.JackpotTypeIds.BadBeatJackpot),
                moneyType = TLConverter.PrepareGuid(generalSettings.WalletId)
            };
            // currentAmount is sent only when the general settings mark it as changed; otherwise
            // the transport field keeps its default.
            if (generalSettings.CurrentAmountChanged)
                transport.currentAmount = TLConverter.PrepareMoney(generalSettings.CurrentAmount);

            return transport;
        }

        /// <summary>
        /// Maps potPart to ForEveryPot and feePerPotPart to PaidJackpotFee; FeeStructure then
        /// enforces its minimums.
        /// </summary>
        private static FeeStructure CreateFeeStructure(this TBadBeatJackpotSettings transport)
        {
            var forEveryPot = TLConverter.GetDecimal(transport.potPart);
            var paidJackpotFee = TLConverter.GetDecimal(transport.feePerPotPart);
            var maxFee = TLConverter.GetDecimal(transport.maxFee);
            return new FeeStructure(forEveryPot, paidJackpotFee, maxFee);
        }

        /// <summary>
        /// minActivePlayers is passed unchanged, so a count outside 2 to 10 or a negative rake
        /// makes the Requirements constructor throw.
        /// </summary>
        private static Requirements CreateRequirements(this TBadBeatJackpotSettings transport)
        {
            var gameType = TLConverter.GetBaseGUID(transport.gameType);
            var minActivePlayers = transport.minActivePlayers;
            var minRake = TLConverter.GetDecimal(transport.minRake);
            var minCombination = TLConverter.GetBaseGUID(transport.minCombination);
            var pocketCardsInTop3ofFullHouse = transport.pocketCardsInTop3ofFullHouse;
            return new Requirements(gameType, minActivePlayers, minRake, minCombination, pocketCardsInTop3ofFullHouse);
        }

        private static PayoutSettings CreatePayoutSettings(this TBadBeatJackpotSettings transport, SessionContext context)
        {
            // Transport percents are doubles. The decimal casts throw OverflowException for NaN,
            // infinity or values beyond the decimal range, and the PayoutPercents sum check then
            // applies to the converted values.
            PayoutPercents percents = new(
                 (decimal)transport.badBeatHandPercent, (decimal)transport.winnerHandPercent,
                 (decimal)transport.restPlayersPercent, (decimal)transport.otherBbjTablePlayersPercent, (decimal)transport.houseRevenuePercent);
            var payouts = transport.payoutsByTableStakes.Create(context);
            return new PayoutSettings(percents, transport.differPayoutsByTableStake, payouts);
        }

        /// <summary>
        /// Builds the inverse of the three read helpers, field by field. Fee and rake amounts go
        /// through PrepareMoney, while payout range values use PrepareDecimal. The Select over
        /// Ranges resolves to the RangedValues overload, which gives one transport entry per
        /// wallet.
        /// </summary>
        private static TBadBeatJackpotSettings ConvertToSettingsTransport(this BadBeatJackpot jackpot)
        {
            var feeStructure = jackpot.FeeStructure;
            var requirements = jackpot.Requirements;
            var payoutSettings = jackpot.PayoutSettings;
            var percents = payoutSettings.Percents;

            return new TBadBeatJackpotSettings()
            {
                potPart = TLConverter.PrepareMoney(feeStructure.ForEveryPot),
                feePerPotPart = TLConverter.PrepareMoney(feeStructure.PaidJackpotFee),
                maxFee = TLConverter.PrepareMoney(feeStructure.MaxFee),

                gameType = TLConverter.PrepareGuid(requirements.GameTypeId),
                minActivePlayers = requirements.MinActivePlayers,
                minRake = TLConverter.PrepareMoney(requirements.MinRake),
                minCombination = TLConverter.PrepareGuid(requirements.MinCombinationId),
                pocketCardsInTop3ofFullHouse = requirements.PocketCardsInTop3ofFullHouse,

                badBeatHandPercent = (double)percents.BadBeatHand,
                winnerHandPercent = (double)percents.WinnerHand,
                restPlayersPercent = (double)percents.RestPlayers,
                otherBbjTablePlayersPercent = (double)percents.OtherPlayers,
                houseRevenuePercent = (double)percents.HouseRevenue,

                differPayoutsByTableStake = payoutSettings.DifferPayoutsByTableStake,
                payoutsByTableStakes = payoutSettings.Payouts.Ranges.Select(ConvertToTransport).ToArray()
            };
        }

        /// <summary>
        /// A null payout list is treated as empty, so the factory always receives a list.
        /// </summary>
        private static WalletRangedValues Create(this IEnumerable<TBadBeatJackpotPayoutByTableStake> transport, SessionContext context)
        {
            return PayoutsByWalletRangesFactory.Create(
                transport?.Select(Create).ToList() ?? new List<RangedValues>(), context);
        }

        /// <summary>
        /// Each wallet entry pairs its wallet guid with its own list of percents.
        /// </summary>
        private static RangedValues Create(this TBadBeatJackpotPayoutByTableStake transport)
        {
            var walletId = TLConverter.GetBaseGUID(transport.walletType);
            var payoutPercents = transport.percents.Create();
            return new RangedValues(walletId, payoutPercents);
        }

        /// <summary>
        /// A null percent list becomes an empty one, so a wallet entry without percents yields a
        /// RangedValues with no values.
        /// </summary>
        private static IReadOnlyList<RangedValue> Create(this IEnumerable<TBadBeatJackpotPayoutPercent> transport)
        {
            if (transport == null)
                return new List<RangedValue>();
            return transport
                .Select(Create)
                .ToList();
        }

        /// <summary>
        /// minHighStake becomes the range Threshold and percentToPay becomes its Value, matching
        /// the write side.
        /// </summary>
        private static RangedValue Create(this TBadBeatJackpotPayoutPercent transport)
        {
            var minHighStake = TLConverter.GetDecimal(transport.minHighStake);
            var percent = TLConverter.GetDecimal(transport.percentToPay);
            return new RangedValue(minHighStake, percent);
        }

        private static TBadBeatJackpotPayoutByTableStake ConvertToTransport(RangedValues payout)
        {
            return new TBadBeatJackpotPayoutByTableStake()
            {
                walletType = TLConverter.PrepareGuid(payout.WalletId),
                percents = payout.Values.Select(ConvertToTransport).ToArray()
            };
        }

        /// <summary>
        /// For example, a range with Threshold 10 and Value 5 is written as minHighStake 10 and
        /// percentToPay 5, and reading it back gives the same pair.
        /// </summary>
        private static TBadBeatJackpotPayoutPercent ConvertToTransport(RangedValue percent)
        {
            return new TBadBeatJackpotPayoutPercent()
            {
                minHighStake = TLConverter.PrepareDecimal(percent.Threshold),
                percentToPay = TLConverter.PrepareDecimal(percent.Value)
            };
        }
    }
}
