using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack
{
	/// <summary>
	/// A pack of avatars players get, with its name and publish schedule: a standard one, or the
	/// system one, of which only the avatars are edited.
	/// </summary>
	public class AvatarsPack : ITransportable<TAvatarsPack>
	{
		private List<AvatarContent> avatars = new List<AvatarContent>();

		/// <summary>
		/// A new standard pack, not stored yet.
		/// </summary>
		public AvatarsPack(string name, Schedule schedule)
		{
			Name = name;
			Schedule = schedule;
			Status = AvatarsPackStatus.Draft;
		}

		public AvatarsPack(TAvatarsPack transport, IServer server)
		{
			Id = transport.guid.GetBaseGUID();
			Name = transport.name;
			IsSystem = transport.system;
			Status = new AvatarsPackStatusEnumConverter(SessionDataCache.Instance[server].Constants.AvatarsPackStatusIds).CreateEnum(transport.status);
			Schedule = new Schedule(transport.publishDate.Create(), transport.archiveDate.CreateNullable(), transport.timezone.Create());
			avatars = (transport.avatars ?? new TAvatarContent[0]).Select(avatar => new AvatarContent(avatar, server)).ToList();
		}

		/// <summary>
		/// The stored pack's id; null for a new one.
		/// </summary>
		public BLBaseGUID Id { get; }

		public string Name { get; set; }

		public bool IsSystem { get; }

		public AvatarsPackStatus Status { get; }

		/// <summary>
		/// When the pack is published and archived.
		/// </summary>
		public Schedule Schedule { get; set; }

		public IReadOnlyList<AvatarContent> Avatars => avatars;

		public void SetAvatars(IEnumerable<AvatarContent> newAvatars)
		{
			avatars = newAvatars.ToList();
		}

		public TAvatarsPack CreateTransport()
		{
			return new TAvatarsPack
			{
				guid = Id.PrepareGuid(),
				name = Name,
				system = IsSystem,
				publishDate = Schedule?.PublishDate.ConvertToTransport(),
				archiveDate = Schedule?.ArchiveDate.ConvertToTransport(),
				timezone = Schedule?.TimeZone.ConvertToTransport(),
				avatars = avatars.Select(avatar => avatar.CreateTransport()).ToArray()
			};
		}
	}
}
