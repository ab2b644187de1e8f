/*
 * Turns one TMedalsListItem from the server into a read-only medal row for a report grid. The
 * constructor copies the plain fields and loads both images through
 * FileStorageItemTransportConverter with the same server. It resolves the medal type into a
 * TypesSelector from the "SYNTH_MEDAL_TYPES" dictionary. It also derives a link value from the
 * issued count; Active is kept only as raw data and is shown through Status.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    [ClassVersion("1.0")]
    class BLMedalListItem : BLReportBase
    {
        protected BLMedalListItem(TMedalsListItem medal, IServer server) : base(medal, server)
        {
            Name = medal.name;
            Description = medal.description;
            // Each image goes from the file-storage transport to raw bytes through the converter,
            // then into ImageData for display. The big image follows the same path on the next
            // line.
            SmallImage = TLConverter.GetImageData(FileStorageItemTransportConverter.Create(medal.smallImage, server).Bytes);
            BigImage = TLConverter.GetImageData(FileStorageItemTransportConverter.Create(medal.bigImage, server).Bytes);
            Active = medal.active;
            Weight = medal.weight;
            int count = medal.issuedCount;
            // The flag is true only when at least one medal was issued. For example, issuedCount 0
            // gives LinkValue(0, false) and 3 gives LinkValue(3, true).
            AwardCountLink = new LinkValue(count, count > 0);
            MedalType = TLConverter.GetTypesSelector<BLBaseGUID>("SYNTH_MEDAL_TYPES", server, medal.medalType.GetBaseGUID(), true);
        }

        protected BLMedalListItem()
        {
        }
        [CommonCategory]
        [DisplayText("Name")]
        public string Name { get; }
        [CommonCategory]
        [DisplayText("Description")]
        [MemoString]
        public string Description { get; }
        [CommonCategory]
        [DisplayText("Small image")]
        [ImageSizeMode(ImageSizeMode.Fit)]
        public ImageData SmallImage { get; }
        [CommonCategory]
        [DisplayText("Big image")]
        [ImageSizeMode(ImageSizeMode.Fit)]
        public ImageData BigImage { get; }
        [CommonCategory]
        [DisplayText("Status")]
        public string Status => Active ? "Active" : "Inactive";
        [CommonCategory]
        [DisplayText("Weight")]
        public int Weight { get; }
        [CommonCategory]
        [DisplayText("Type")]
        public TypesSelector MedalType { get; }
        [CommonCategory]
        [DisplayText("Issued")]
        [ShowLinkButton("AWARD_COUNT_LINK")]
        public LinkValue AwardCountLink { get; }
        /// <summary>
        /// Active has no display attributes and is absent from GetOrderProperties, so the grid
        /// shows it only through Status.
        /// </summary>
        public bool Active { get; }
        public override string GetCaption()
        {
            return "Medal";
        }
        public override string[] GetOrderProperties()
        {
            // These names must match the property names exactly. Active is left out on purpose,
            // since Status stands for it.
            return new[] { "Name", "Description", "SmallImage", "BigImage", "Status", "Weight", "MedalType", "AwardCountLink" };
        }
    }
}
