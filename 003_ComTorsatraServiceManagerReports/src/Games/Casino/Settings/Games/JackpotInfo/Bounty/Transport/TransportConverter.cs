/*
 * Converts bounty jackpot settings between their transport classes and the model, in both
 * directions. When reading, Create builds the appearance and winner frames, then uses the
 * prizesByBuyIn flag to pick the BountyJackpotSettings constructor that validates the matching
 * prize list. The other mode's transport data is not read and gets defaults instead. When writing,
 * ConvertToTransport sends every field of both modes and wraps the general settings around one
 * bounty settings entry. Overloaded Create and ConvertToTransport helpers are chosen by argument
 * type for prizes, wallet ranges, winner frames and stored files.
 */
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.Transport {
	internal static class TransportConverter {
		public static BountyJackpotSettings Create( this TBountyJackpotSettings settings, DefaultBountyJackpotSettings defaultSettings, SessionContext context ) {
			System.Windows.Media.Color bannerColor  = TLConverter.GetColor( settings.bannerColor );
			StorageFile icon = Create( settings.icon );
			List<WinnerFrame> winners = settings.winnerFrames.Select( frame => Create( frame, defaultSettings ) ).ToList();
			BountyJackpotAppearance appearance = new BountyJackpotAppearance( bannerColor, icon, winners, defaultSettings );

			// Min tier is optional: a null value leaves HasMinTier and MinTier as the appearance
			// set them.
			if ( settings.minTierForWinnersList is { } minTierForWinnersList ) {
				appearance.HasMinTier = true;
				appearance.MinTier    = minTierForWinnersList;
			}

			decimal chanceToWinJackpotPercent = TLConverter.GetDecimal( settings.chanceToWinJackpotPercent );


			// In buy-in mode the transport prizes, buy-in ranges and differPayoutByBuyinCost are
			// not used; the constructor fills in placeholders.
			if ( settings.prizesByBuyIn ) {
				// Select picks the Create overload by element type, here the one for buy-in
				// prizes.
				List<BountyJackpotPrizeByBuyIn> prizesByBuyIn = settings.prizesByBuyInSettings.Select( Create ).ToList();
				return new BountyJackpotSettings( appearance, chanceToWinJackpotPercent, prizesByBuyIn, context );
			}

			WalletRangedValues buyinSettings = Create( settings.buyinsSettings, context );
			List<BountyJackpotPrize> prizesByPercent = settings.prizes.Select( Create ).ToList();
			return new BountyJackpotSettings( appearance,
				chanceToWinJackpotPercent,
				settings.differPayoutByBuyinCost,
				buyinSettings,
				prizesByPercent, context
			);
		}

		private static BountyJackpotPrizeByBuyIn Create( TBountyJackpotPrizeByBuyIn prize ) {
			decimal multiplier  = TLConverter.GetDecimal( prize.multiplier );
			decimal probability = TLConverter.GetDecimal( prize.probability );
			return new BountyJackpotPrizeByBuyIn( multiplier, probability );
		}

		private static BountyJackpotPrize Create( TBountyJackpotPrize prize ) {
			decimal percent     = TLConverter.GetDecimal( prize.percent );
			decimal probability = TLConverter.GetDecimal( prize.probability );
			return new BountyJackpotPrize( percent, probability );
		}

		private static WalletRangedValues Create( this IEnumerable<TBountyJackpotBuyinsSettings> transport, SessionContext context ) {
			// Each transport entry becomes one wallet's RangedValues, and the factory builds the
			// WalletRangedValues from them for the session context.
			return PayoutsByWalletRangesFactory.Create( transport.Select( Create ), context );
		}

		private static RangedValues Create( TBountyJackpotBuyinsSettings settings ) {
			int length = settings.costs.Length;

			// Costs and payout percents are parallel arrays paired by index, so their lengths must
			// match: costs 10, 50 with percents 5, 8 give the pairs 10/5 and 50/8.
			if ( length != settings.payoutPercents.Length ) {
				throw new LogicException( $"array lengths are different. costs:{length}; payoutPercents:{settings.payoutPercents.Length}" );
			}

			BLBaseGUID walletId = TLConverterBase.GetBaseGUID( settings.wallet );
			var ranges = new List<RangedValue>();

			for ( int i = 0; i < length; i++ ) {
				decimal cost = TLConverter.GetDecimal( settings.costs[ i ] );
				decimal percent = TLConverter.GetDecimal( settings.payoutPercents[ i ] );
				ranges.Add( new RangedValue( cost, percent ) );
			}

			return new RangedValues( walletId, ranges );
		}

		/// <summary>
		/// Each frame keeps its transport tier, which also picks its default image.
		/// </summary>
		private static WinnerFrame Create( this TBjpWinnerFrame transport, DefaultBountyJackpotSettings defaultSettings ) {
			return new WinnerFrame( transport.tier, Create( transport.image ), defaultSettings );
		}

		public static StorageFile Create( this TStorageFile transport ) {
			return new StorageFile( TLConverterBase.GetBaseGUID( transport.guid ), transport.bytes );
		}			
		


		/// <summary>
		/// A new session context is made from the server to look up the bounty jackpot type id.
		/// </summary>
		public static TJackpot ConvertToTransport( this BountyJackpot jackpot, IServer server ) {
			var context = new SessionContext( server );
			GeneralJackpotSettings general   = jackpot.GeneralSettings;
			BountyJackpotSettings  bounty = jackpot.BountySettings;

			// The current amount is set only when it was changed and is otherwise left null; the
			// settings array holds exactly one bounty entry.
			TJackpot transport = new TJackpot {
				guid        = TLConverter.PrepareGuid( jackpot.Id ),
				jackpotType = TLConverter.PrepareGuid( context.Constants.JackpotTypeIds.BountyJackpot ),
				name        = general.Name,
				moneyType   = TLConverter.PrepareGuid( general.WalletId ),
				initialAmount = TLConverter.PrepareMoney( new Money( general.InitialAmount, general.WalletId ) ),
				currentAmount = general.CurrentAmountChanged ? TLConverter.PrepareMoney( new Money( general.CurrentAmount, general.WalletId ) ) : null,
				settings    = new TAbstractJackpotSettings[] { bounty.ConvertToTransport() }
			};

			return transport;
		}

		private static TBountyJackpotSettings ConvertToTransport( this BountyJackpotSettings settings ) {
			BountyJackpotAppearance appearance = settings.Appearance;

			// Min tier goes out as null when HasMinTier is false. Both prize lists and the buy-in
			// ranges are sent whatever the mode, so the inactive ones carry placeholders or
			// earlier values.
			var transport = new TBountyJackpotSettings {
				minTierForWinnersList = appearance.HasMinTier ? appearance.MinTier : null,
				bannerColor = TLConverter.PrepareColor( appearance.BannerColor ),
				icon = ConvertToTransport( appearance.Icon.Value ),
				winnerFrames = appearance.Winners.Select( ConvertToTransport ).ToArray(),
				chanceToWinJackpotPercent = TLConverter.PrepareDecimal( settings.ChanceToWinJackpotPercent ),
				prizes = settings.PrizesByPercent.Select( ConvertToTransport ).ToArray(),
				prizesByBuyIn = settings.IsPrizesByBuyIn,
				prizesByBuyInSettings = settings.PrizesByBuyIn.Select( ConvertToTransport ).ToArray(),
				buyinsSettings = settings.BuyinSettings.Ranges.Select( ConvertToTransport ).ToArray(),
				differPayoutByBuyinCost = settings.DifferPayoutsByBuyIn
			};

			return transport;
		}

		private static TBountyJackpotPrizeByBuyIn ConvertToTransport( this BountyJackpotPrizeByBuyIn prize ) {
			return new TBountyJackpotPrizeByBuyIn {
				multiplier  = TLConverter.PrepareDecimal( prize.Multiplier ),
				probability = TLConverter.PrepareDecimal( prize.Probability )
			};
		}

		private static TBountyJackpotPrize ConvertToTransport( this BountyJackpotPrize prize ) {
			return new TBountyJackpotPrize {
				percent     = TLConverter.PrepareDecimal( prize.PrizePercent ),
				probability = TLConverter.PrepareDecimal( prize.Probability )
			};
		}

		private static TBountyJackpotBuyinsSettings ConvertToTransport( this RangedValues settings ) {
			// Only each range's lower bound, Range.From, goes out as the cost, matching how Create
			// reads costs back as single values.
			return new TBountyJackpotBuyinsSettings {
				wallet = TLConverter.PrepareGuid( settings.WalletId ),
				costs = settings.Values.Select( payout => TLConverter.PrepareDecimal( payout.Range.From ) ).ToArray(),
				payoutPercents = settings.Values.Select( payout => TLConverter.PrepareDecimal( payout.Value ) ).ToArray()
			};
		}

		private static TBjpWinnerFrame ConvertToTransport( this WinnerFrame winnerFrame ) {
			return new TBjpWinnerFrame {
				image = ConvertToTransport( winnerFrame.Image.Value ),
				tier  = winnerFrame.Tier
			};
		}

		private static TStorageFile ConvertToTransport( this StorageFile file ) {
			TGuid transportId = TLConverter.PrepareGuid( file.Id );

			// A file whose id converts to null is sent by its bytes; otherwise only the guid goes
			// out and the bytes stay behind.
			if ( transportId is null ) {
				return new TStorageFile { bytes = file.Bytes };
			}

			return new TStorageFile { guid  = transportId, };
		}
	}
}
