/*
 * Extension methods that map an animation setting between its transport form and the
 * AnimationConfig model. The duration goes through the millisecond conversion helpers, and the
 * files go through their own converters.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts.Transport
{
    public static class AnimationConfigTransportConverter
    {
        public static AnimationConfig Create(
          this TAnimationConfig tAnimationConfig,
          IServer server
        )
        {
            var config = new AnimationConfig(
              tAnimationConfig.defaultFile.Create(server)
            )
            {
                Enabled = tAnimationConfig.enabled,
                Time = TLConverter.GetTimeSpan(tAnimationConfig.timeMillis)
            };

            // The default file is always built, and a custom file is applied on top of it only
            // when the transport carries one.
            if (tAnimationConfig.file is { })
            {
                var file = tAnimationConfig.file.Create(server);
                config.SetFile(file);
            }

            return config;
        }

        public static TAnimationConfig ConvertToTransport(
            this AnimationConfig animationConfig
        )
        {
            var transport = new TAnimationConfig
            {
                enabled = animationConfig.Enabled,
                timeMillis = TLConverter.PrepareMilliseconds(animationConfig.Time)
            };

            // A config that is still on its default file sends no file, so the transport's file
            // stays unset.
            if (!animationConfig.IsDefault)
            {
                transport.file = animationConfig.File.ConvertToTransport();
            }

            return transport;
        }
    }
}
