/*
 * Wraps a transport avatar pack as a list entry with its id, name and status, and displays itself
 * by its name.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Find
{
	/// <summary>
	/// An avatar pack as lists of packs name it: id, name and status.
	/// </summary>
	internal class AvatarsPackItem
	{
		public AvatarsPackItem(TAvatarsPack transport, IServer server)
		{
			Id = transport.guid.GetBaseGUID();
			Name = transport.name;
			// The status converter is built from this server's cached pack status ids for each
			// item.
			Status = new AvatarsPackStatusEnumConverter(SessionDataCache.Instance[server].Constants.AvatarsPackStatusIds).CreateEnum(transport.status);
		}

		public BLBaseGUID Id { get; }

		public string Name { get; }

		public AvatarsPackStatus Status { get; }

		/// <summary>
		/// Returning the name makes any control that shows the item as text show the pack's name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
