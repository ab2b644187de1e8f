/*
 * Medal model used by the create and edit forms. It is built blank through the public constructor,
 * or from a server `TMedal` through the protected constructor. Names and descriptions are keyed by
 * language code, and the two images are kept as raw bytes. `CreateTransport` turns the current
 * values back into a `TMedal` for the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    /// <summary>
    /// A medal as the create and edit forms change it: names and descriptions per language, the
    /// two images as bytes, weight, type and whether it is active.
    /// </summary>
    class BLMedal : BLReportBase
    {
        public BLMedal(IServer server) : base(server)
        {
        }

        /// <summary>
        /// A missing names or descriptions array counts as empty. Each image is turned into bytes
        /// through its storage item's `Create(server)`, and a missing image stays null.
        /// </summary>
        protected BLMedal(TMedal medal, IServer server) : base(medal, server)
        {
            // Entries are written through the indexer, so a language that appears twice keeps its
            // last text instead of throwing.
            foreach (var name in medal.names ?? new TLocalizedString[0])
            {
                Names[new LanguageCode(name.languageCode)] = name.text;
            }
            foreach (var description in medal.descriptions ?? new TLocalizedString[0])
            {
                Descriptions[new LanguageCode(description.languageCode)] = description.text;
            }
            SmallImage = medal.smallImage == null ? null : medal.smallImage.Create(server).Bytes;
            BigImage = medal.bigImage == null ? null : medal.bigImage.Create(server).Bytes;
            Weight = medal.weight;
            MedalType = medal.medalType.GetBaseGUID();
            Active = medal.active;
        }

        public Dictionary<LanguageCode, string> Names { get; } = new Dictionary<LanguageCode, string>();

        public Dictionary<LanguageCode, string> Descriptions { get; } = new Dictionary<LanguageCode, string>();

        public byte[] SmallImage { get; set; }

        public byte[] BigImage { get; set; }

        public int Weight { get; set; }

        public BLBaseGUID MedalType { get; set; }

        public bool Active { get; set; }

        /// <summary>
        /// The medal as the server takes it; the images go as new files of the storage.
        /// </summary>
        public TMedal CreateTransport()
        {
            // Names and descriptions are always sent as arrays, empty when the dictionaries are.
            // Each image is wrapped in a new `FileStorageItem` built from its bytes alone.
            return new TMedal
            {
                guid = TLConverter.PrepareGuid(Guid),
                names = Names.Select(pair => new TLocalizedString { languageCode = pair.Key.Code, text = pair.Value }).ToArray(),
                descriptions = Descriptions.Select(pair => new TLocalizedString { languageCode = pair.Key.Code, text = pair.Value }).ToArray(),
                smallImage = SmallImage == null ? null : new FileStorageItem(SmallImage).ConvertToTransport(),
                bigImage = BigImage == null ? null : new FileStorageItem(BigImage).ConvertToTransport(),
                weight = Weight,
                medalType = TLConverter.PrepareGuid(MedalType),
                active = Active
            };
        }

        /// <summary>
        /// The caption is fixed and does not depend on the medal.
        /// </summary>
        public override string GetCaption()
        {
            return "Medal";
        }
    }
}
