using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack
{
	/// <summary>
	/// Publishes avatar packs now, archived at the archive date in the time zone when isArchive is
	/// set.
	/// </summary>
	public class PublishAvatarPacksArgs : ITransportable<TPublishAvatarPacksArgs>
	{
		public PublishAvatarPacksArgs(IReadOnlyList<BLBaseGUID> packIds, bool isArchive, LocalDateTime archiveDate, DateTimeZone timeZone)
		{
			PackIds = packIds;
			ArchiveDate = isArchive ? archiveDate : (LocalDateTime?)null;
			TimeZone = timeZone;
		}

		public IReadOnlyList<BLBaseGUID> PackIds { get; }

		/// <summary>
		/// Null for packs that stay published.
		/// </summary>
		public LocalDateTime? ArchiveDate { get; }

		public DateTimeZone TimeZone { get; }

		public TPublishAvatarPacksArgs CreateTransport()
		{
			return new TPublishAvatarPacksArgs
			{
				ids = TLConverter.PrepareGUIDArray(PackIds),
				archiveDate = ArchiveDate.ConvertToTransport(),
				timezone = TimeZone.ConvertToTransport()
			};
		}
	}
}
