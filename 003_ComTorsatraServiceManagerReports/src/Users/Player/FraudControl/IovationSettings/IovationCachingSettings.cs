/*
 * One check result type's caching rule, with an enabled flag and an expiration. It converts to and
 * from the transport, where the expiration is in milliseconds.
 */
using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.IovationSettings
{
    /// <summary>
    /// How long the results of one type of check are cached, if they are.
    /// </summary>
    internal class IovationCachingSettings
    {
        public IovationCachingSettings(bool enabled, TimeSpan expiration, BLBaseGUID resultType)
        {
            Enabled = enabled;
            Expiration = expiration;
            ResultType = resultType;
        }

        public IovationCachingSettings(TIovationCachingSettings transport)
            : this(transport.enabled, TimeSpan.FromMilliseconds(transport.expiration), transport.resultType.GetBaseGUID())
        {
        }

        public bool Enabled { get; }

        public TimeSpan Expiration { get; }

        public BLBaseGUID ResultType { get; }

        public TIovationCachingSettings CreateTransport()
        {
            // TotalMilliseconds is cast to long, which drops any fraction: 1.5 ms is sent as 1.
            return new TIovationCachingSettings { enabled = Enabled, expiration = (long)Expiration.TotalMilliseconds, resultType = ResultType.PrepareGuid() };
        }
    }
}
