/*
 * Turns the server's Iovation settings transport into the single report row. Missing lists become
 * empty, and caching entries are wrapped one by one. GetOrderProperties picks the columns, so the
 * passcode, the business rule, the denial results and the caching settings stay off the grid while
 * the edit window can still read them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.IovationSettings
{
    /// <summary>
    /// The server's Iovation (device reputation) settings, the one row of their report.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    internal class BLIovationSettings : BLReportBase
    {
        protected BLIovationSettings()
        {
        }

        protected BLIovationSettings(TIovationSettings transport, IServer server) : base(transport, server)
        {
            CheckEnabled = transport.checkEnabled;
            URL = transport.url;
            SubsriberId = transport.subscriberId;
            SubsriberAccount = transport.subscriberAccount;
            SubscriberPassword = transport.subscriberPasscode;
            RulesetName = transport.rulesetName;
            BuisnessRule = transport.rulesetName;
            // A null denial result array becomes an empty list, so readers never need a null
            // check.
            DenialResults = (transport.denialResults ?? new TGuid[0]).Select(guid => guid.GetBaseGUID()).ToList();
            // Each transport caching entry is wrapped in IovationCachingSettings, which turns its
            // millisecond expiration into a TimeSpan; a null array gives an empty list.
            CachingSettings = (transport.cachingSettings ?? new TIovationCachingSettings[0]).Select(settings => new IovationCachingSettings(settings)).ToList();
            CertificateIsSpecified = transport.certificateIsSpecified;
            // Null when the transport has no certificate expiration.
            CertificateNotAfter = transport.certificateNotAfter;
            PrivateKeyIsSpecified = transport.privateKeyIsSpecified;
        }

        [CommonCategory]
        [DisplayText("Check enabled")]
        public bool CheckEnabled { get; }

        [CommonCategory]
        [DisplayText("URL")]
        public string URL { get; }

        [CommonCategory]
        [DisplayText("Subscriber ID")]
        public string SubsriberId { get; }

        [CommonCategory]
        [DisplayText("Subscriber account")]
        public string SubsriberAccount { get; }

        /// <summary>
        /// Kept for the edit window but hidden from the grid.
        /// </summary>
        [Browsable(false)]
        public string SubscriberPassword { get; }

        [CommonCategory]
        [DisplayText("Ruleset")]
        public string RulesetName { get; }

        /// <summary>
        /// The business rule the check runs: the ruleset by its name.
        /// </summary>
        [Browsable(false)]
        public string BuisnessRule { get; }

        [Browsable(false)]
        public IReadOnlyList<BLBaseGUID> DenialResults { get; }

        [Browsable(false)]
        public IReadOnlyList<IovationCachingSettings> CachingSettings { get; }

        [CommonCategory]
        [DisplayText("Certificate specified")]
        public bool CertificateIsSpecified { get; }

        [CommonCategory]
        [DisplayText("Certificate expiration date")]
        public DateTime? CertificateNotAfter { get; }

        [CommonCategory]
        [DisplayText("Private key specified")]
        public bool PrivateKeyIsSpecified { get; }

        public override string GetCaption() => "Iovation settings";

        public override string[] GetOrderProperties()
            => new[] { nameof(CheckEnabled), nameof(URL), nameof(SubsriberId), nameof(SubsriberAccount), nameof(RulesetName), nameof(CertificateIsSpecified), nameof(CertificateNotAfter), nameof(PrivateKeyIsSpecified) };
    }
}
