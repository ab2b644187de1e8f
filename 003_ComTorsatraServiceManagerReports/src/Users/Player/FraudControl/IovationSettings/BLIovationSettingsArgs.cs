/*
 * Collects the edited Iovation settings and builds the transport sent to save them. Most strings
 * are normalised, the selected denial results become a GUID array, and each caching entry converts
 * itself.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.IovationSettings
{
    /// <summary>
    /// The Iovation settings to save; a certificate or key left null keeps the one set.
    /// </summary>
    internal class BLIovationSettingsArgs : ITransportable<TIovationSettingsArgs>
    {
        public string RulesetName { get; set; }

        public bool Enable { get; set; }

        public string URL { get; set; }

        public string SubscriberId { get; set; }

        public string SubscriberAccount { get; set; }

        public string SubscriberPasscode { get; set; }

        public BLBaseGUID[] SelectedDenialResults { get; set; }

        public IovationCachingSettings[] IovationCachingSettings { get; set; }

        public byte[] Certificate { get; set; }

        public byte[] PrivateKey { get; set; }

        public TIovationSettingsArgs CreateTransport()
        {
            return new TIovationSettingsArgs
            {
                checkEnabled = Enable,
                url = TLConverter.PrepareString(URL),
                subscriberId = TLConverter.PrepareString(SubscriberId),
                subscriberAccount = TLConverter.PrepareString(SubscriberAccount),
                subscriberPasscode = SubscriberPasscode,
                rulesetName = TLConverter.PrepareString(RulesetName),
                denialResults = TLConverter.PrepareGUIDArray(SelectedDenialResults),
                cachingSettings = (IovationCachingSettings ?? new IovationCachingSettings[0]).Select(settings => settings.CreateTransport()).ToArray(),
                certificate = Certificate,
                privateKey = PrivateKey
            };
        }
    }
}
