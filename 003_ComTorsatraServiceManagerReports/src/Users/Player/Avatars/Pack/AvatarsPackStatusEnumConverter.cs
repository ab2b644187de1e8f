/*
 * Pairs each avatar pack status with the server's id for it, taken from the status ids passed in,
 * and hands the pairs to the base converter.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack
{
	/// <summary>
	/// Maps the statuses of avatar packs to the server's ids and back.
	/// </summary>
	internal class AvatarsPackStatusEnumConverter : GuidEnumConverter<AvatarsPackStatus>
	{
		/// <summary>
		/// Each of the four statuses gets the matching id from statusIds; a status added to
		/// AvatarsPackStatus gets no id unless it is added here.
		/// </summary>
		public AvatarsPackStatusEnumConverter(BLAvatarsPackStatusIds statusIds) : base(new Dictionary<AvatarsPackStatus, BLBaseGUID>
		{
			{ AvatarsPackStatus.Draft, statusIds.Draft },
			{ AvatarsPackStatus.Published, statusIds.Published },
			{ AvatarsPackStatus.Archived, statusIds.Archived },
			{ AvatarsPackStatus.Deleted, statusIds.Deleted }
		})
		{
		}
	}
}
