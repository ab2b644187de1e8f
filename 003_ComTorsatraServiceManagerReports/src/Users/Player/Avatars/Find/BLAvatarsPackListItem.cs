/*
 * Turns a transport avatar pack into one report row. Status is mapped through the server's status
 * ids, and the dates are turned into strings. GetOrderProperties sets which columns appear and in
 * what order.
 */
using System;
using System.ComponentModel;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Find
{
	/// <summary>
	/// A row of the avatar packs report: a pack's name, kind, status and schedule.
	/// </summary>
	[Serializable]
	[ClassVersion("1.0")]
	internal class BLAvatarsPackListItem : BLReportBase
	{
		/// <summary>
		/// Creates a row with every property left at its default; the transport constructor fills
		/// the real values.
		/// </summary>
		protected BLAvatarsPackListItem()
		{
		}

		protected BLAvatarsPackListItem(TAvatarsPack transport, IServer server) : base(transport, server)
		{
			Name = transport.name;
			IsSystem = transport.system;
			// Constants comes from the report base, so it holds the status ids of the server
			// passed to base.
			Status = new AvatarsPackStatusEnumConverter(Constants.AvatarsPackStatusIds).CreateEnum(transport.status);
			// "g" is the short date and short time pattern, and a null provider means the current
			// culture; a pack with no publish date gets a null string.
			PublishDate = transport.publishDate?.Create().ToString("g", null);
			ArchiveDate = transport.archiveDate?.Create().ToString("g", null);
			// Only the time zone's id is kept, or null when the pack has none.
			TimeZone = transport.timezone?.id;
			// A missing avatars array counts as 0, and an array of 5 counts as 5.
			AvatarsCount = transport.avatars?.Length ?? 0;
		}

		/// <summary>
		/// Exposes the base Guid under a clearer name, hidden from the property grid.
		/// </summary>
		[Browsable(false)]
		public BLBaseGUID Id => Guid;

		[CommonCategory]
		[DisplayText("Name")]
		public string Name { get; }

		[CommonCategory]
		[DisplayText("System")]
		public bool IsSystem { get; }

		[CommonCategory]
		[DisplayText("Status")]
		public AvatarsPackStatus Status { get; }

		[CommonCategory]
		[DisplayText("Publish date")]
		public string PublishDate { get; }

		[CommonCategory]
		[DisplayText("Archive date")]
		public string ArchiveDate { get; }

		[CommonCategory]
		[DisplayText("Time zone")]
		public string TimeZone { get; }

		[CommonCategory]
		[DisplayText("Avatars")]
		public int AvatarsCount { get; }

		public override string GetCaption() => "Avatars pack " + Name;

		/// <summary>
		/// Names the visible columns in display order; Id is not in the list.
		/// </summary>
		public override string[] GetOrderProperties()
			=> new[] { nameof(Name), nameof(IsSystem), nameof(Status), nameof(PublishDate), nameof(ArchiveDate), nameof(TimeZone), nameof(AvatarsCount) };
	}
}
