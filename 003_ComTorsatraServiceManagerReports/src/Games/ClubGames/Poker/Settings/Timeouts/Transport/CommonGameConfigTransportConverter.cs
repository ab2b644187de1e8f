/*
 * Translates the whole common game configuration between the transport record and the
 * CommonGameConfig model, in both directions. Reading runs in the private constructor: the
 * repository passes this type to the service call and takes the converted model from the single
 * returned instance. Fields named in milliseconds become TimeSpans, the boost kick value is read
 * as minutes, and the rematch and SNG unregister values pass through unconverted. The three
 * animation settings go through AnimationConfigTransportConverter. CovertToTransport reverses each
 * mapping, and the ticket expiration reminder is read only when two server features are enabled.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts.Transport
{
    internal class CommonGameConfigTransportConverter
    {
        private CommonGameConfigTransportConverter(
          TCommonGameConfig transport,
          IServer server
        )
        {
            // Conversion happens eagerly, so the model is fixed once the instance exists.
            CommonGameConfig = Create(transport, server);
        }

        /// <summary>
        /// The repository reads this after a successful load; Create always returns a new instance,
        /// so the property is set whenever construction completes.
        /// </summary>
        public CommonGameConfig CommonGameConfig { get; }

        private static CommonGameConfig Create(TCommonGameConfig transport, IServer server)
        {
            // The transport must carry both timeConfig and animationConfigs, because their members
            // are read below without null checks.
            var timeConfig = transport.timeConfig;
            var animationConfigs = transport.animationConfigs;

            // Both feature flags are queried against the server that delivered the reply, before
            // the model is built.
            var hasTicketFeature = FeatureManager.Instance.HasFeature(new Feature(FeatureKeys.TICKETS), server);
            var hasEmailNotificationFeature = FeatureManager.Instance.HasFeature(new Feature(FeatureKeys.EMAIL_NOTIFICATION), server);

            // Millisecond fields go through GetTimeSpan, and the boost kick time goes through
            // GetTimeSpanFromMinutes. The SNG unregister and rematch acceptance values are copied
            // as plain numbers, not TimeSpans.
            var commonGameConfig = new CommonGameConfig
            {
                TimeToBuyChips = TLConverter.GetTimeSpan(timeConfig.timeToBuyChipsMillis),
                TimeToPostStraddle = TLConverter.GetTimeSpan(timeConfig.timeToPostStraddleMillis),
                TimeToShowMuckPocketCards = TLConverter.GetTimeSpan(timeConfig.timeToShowMuckPocketCardsMillis),

                TimeoutToShowCanceledTournaments = TLConverter.GetTimeSpan(
                    timeConfig.showCanceledTournamentsTimeoutMillis
                ),
                DelayBeforeStartingFirstHand = TLConverter.GetTimeSpan(
                    timeConfig.delayBeforeStartingFirstHandMillis
                ),
                DelayBetweenHands = TLConverter.GetTimeSpan(timeConfig.delayBetweenHandsMillis),
                DelayAfterBettingRound = TLConverter.GetTimeSpan(timeConfig.delayAfterBettingRoundMillis),

                DelayAfterBettingRoundWhenAllGoAllIn = TLConverter.GetTimeSpan(
                    timeConfig.delayAfterBettingRoundWhenAllGoAllInMillis
                ),

                ShowWinnersCombination = TLConverter.GetTimeSpan(timeConfig.showWinnerCombinationMillis),
                ShowBbjAnimation = TLConverter.GetTimeSpan(timeConfig.showBbjAnimationMillis),
                ShowKoAnimation = TLConverter.GetTimeSpan(timeConfig.showKoAnimationMillis),
                ShowBountyJpAnimation = TLConverter.GetTimeSpan(timeConfig.showBountyJpAnimationMillis),
                BuyInLimitPeriod = TLConverter.GetTimeSpan(timeConfig.buyInLimitPeriodMillis),
                KickInactivePlayersFromTableAfterTime = TLConverter.GetTimeSpan(
                    timeConfig.kickInactivePlayersFromTableAfterMillis
                ),
                KickInactivePlayersFromBoostAfterTime = TLConverter.GetTimeSpanFromMinutes(
                    timeConfig.kickInactivePlayersFromBoostAfterMinutes
                ),
                UnregisterLoggedOutPlayersFromSng = timeConfig.unregisterLoggedOutPlayersFromSngAfterMinutes,

                TimeToAcceptRejectRematch = timeConfig.timeToAcceptRejectRematchSeconds,

                ChineseDelayBetweenRounds = TLConverter.GetTimeSpan(
                    timeConfig.chineseDelayBetweenRoundsMillis
                ),
                ChineseShowWinnerCombination = TLConverter.GetTimeSpan(
                    timeConfig.chineseShowWinnerCombinationMillis
                ),

                KickInactivePlayersFromTableAfterHands = transport.kickInactivePlayersFromTableAfterHands,
                RematchHuSng = transport.rematchInHuSng,
                PlaySameSng = transport.playSameSng,

                BustedPlayerAnimationNonKoTournaments = animationConfigs.bustedNonKo.Create(server),
                BustedPlayerAnimationKoTournaments = animationConfigs.bustedKo.Create(server),
                BombPotAnimation = animationConfigs.bombPot.Create(server)
            };

            // The reminder config is set only when the tickets and email notification features are
            // both present and the transport carries one; otherwise the property keeps its
            // default.
            if (hasTicketFeature && hasEmailNotificationFeature && transport.ticketExpirationReminderConfig is not null)
            {
                commonGameConfig.TicketExpirationReminderConfig = new BLTicketExpirationReminderConfig(transport.ticketExpirationReminderConfig);
            }
            
            return commonGameConfig;
        }

        /// <summary>
        /// Builds a new transport record from the model. Unlike reading, it checks no features, so
        /// a reminder config already on the model is sent as it is.
        /// </summary>
        public static TCommonGameConfig CovertToTransport(CommonGameConfig commonGameConfig)
        {
            var transport = new TCommonGameConfig();

            // The boost kick time is sent as whole minutes, and the cast to int? truncates: a
            // TimeSpan of 90 seconds (1.5 minutes) goes out as 1, and a null TimeSpan stays null.
            var timeConfig = new TTimeConfig
            {
                timeToBuyChipsMillis = TLConverter.PrepareMilliseconds(commonGameConfig.TimeToBuyChips),
                timeToPostStraddleMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.TimeToPostStraddle
                ),

                timeToShowMuckPocketCardsMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.TimeToShowMuckPocketCards
                ),

                showCanceledTournamentsTimeoutMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.TimeoutToShowCanceledTournaments
                ),
                delayBeforeStartingFirstHandMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.DelayBeforeStartingFirstHand
                ),
                delayBetweenHandsMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.DelayBetweenHands
                ),
                delayAfterBettingRoundMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.DelayAfterBettingRound
                ),

                delayAfterBettingRoundWhenAllGoAllInMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.DelayAfterBettingRoundWhenAllGoAllIn
                ),

                showWinnerCombinationMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.ShowWinnersCombination
                ),
                showBbjAnimationMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.ShowBbjAnimation
                ),
                showKoAnimationMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.ShowKoAnimation
                ),
                showBountyJpAnimationMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.ShowBountyJpAnimation
                ),
                buyInLimitPeriodMillis = TLConverter.PrepareMilliseconds(commonGameConfig.BuyInLimitPeriod),
                kickInactivePlayersFromTableAfterMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.KickInactivePlayersFromTableAfterTime
                ),
                kickInactivePlayersFromBoostAfterMinutes =
                  (int?) commonGameConfig.KickInactivePlayersFromBoostAfterTime?.TotalMinutes,
                unregisterLoggedOutPlayersFromSngAfterMinutes =
                  commonGameConfig.UnregisterLoggedOutPlayersFromSng,

                timeToAcceptRejectRematchSeconds = commonGameConfig.TimeToAcceptRejectRematch,

                chineseDelayBetweenRoundsMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.ChineseDelayBetweenRounds
                ),
                chineseShowWinnerCombinationMillis = TLConverter.PrepareMilliseconds(
                  commonGameConfig.ChineseShowWinnerCombination
                )
            };

            transport.timeConfig = timeConfig;

            // All three animation configs must be non-null on the model, since ConvertToTransport
            // reads their properties directly.
            transport.animationConfigs = new TAnimationConfigs
            {
                bustedKo = commonGameConfig.BustedPlayerAnimationKoTournaments.ConvertToTransport(),
                bustedNonKo =
                  commonGameConfig.BustedPlayerAnimationNonKoTournaments.ConvertToTransport(),
                bombPot = commonGameConfig.BombPotAnimation.ConvertToTransport()
            };

            // The hand count and the rematch and same-SNG flags are copied directly, mirroring the
            // plain assignments on the reading side.
            transport.kickInactivePlayersFromTableAfterHands =
              commonGameConfig.KickInactivePlayersFromTableAfterHands;
            transport.playSameSng = commonGameConfig.PlaySameSng;
            transport.rematchInHuSng = commonGameConfig.RematchHuSng;
            // Because of the null-conditional call, a model without a reminder config sends a null
            // reminder field.
            transport.ticketExpirationReminderConfig = commonGameConfig.TicketExpirationReminderConfig?.CreateTransport();

            return transport;
        }
    }
}
