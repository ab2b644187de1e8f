namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack
{
	/// <summary>
	/// The statuses of an avatar pack: not published yet, published to players, archived, deleted.
	/// </summary>
	public enum AvatarsPackStatus
	{
		Draft,

		Published,

		Archived,

		Deleted
	}
}
