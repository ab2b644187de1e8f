using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack
{
	/// <summary>
	/// Publishes avatar packs.
	/// </summary>
	public interface IAvatarsPackRepository
	{
		/// <summary>
		/// Whether the packs were published.
		/// </summary>
		Task<bool> Publish(PublishAvatarPacksArgs args);
	}

	/// <summary>
	/// Loads, saves and publishes avatar packs on their server.
	/// </summary>
	internal class AvatarsPackRepository : BaseRepository, IAvatarsPackRepository
	{
		public AvatarsPackRepository(IServer server) : base(server)
		{
		}

		public async Task<CallResult<AvatarsPack>> Get(BLBaseGUID packId)
		{
			var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_AVATARS_PACK, server, new object[] { packId });
			return result.IsLoaded
				? new CallResult<AvatarsPack>(new AvatarsPack(result.Objects.Cast<TAvatarsPack>().Single(), server))
				: CallResult<AvatarsPack>.Empty;
		}

		/// <summary>
		/// Saves a standard pack: its name, schedule and avatars; whether it was saved.
		/// </summary>
		public async Task<bool> SetStandard(AvatarsPack pack)
		{
			return (await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_AVATARS_PACK, server, new object[] { pack.CreateTransport() })).IsLoaded;
		}

		/// <summary>
		/// Saves the avatars of the system pack; whether they were saved.
		/// </summary>
		public async Task<bool> SetSystem(AvatarsPack pack)
		{
			return (await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_SYSTEM_AVATARS_PACK, server, new object[] { pack.CreateTransport() })).IsLoaded;
		}

		public async Task<bool> Publish(PublishAvatarPacksArgs args)
		{
			return (await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.PUBLISH_AVATARS_PACKS, server, new object[] { args.CreateTransport() })).IsLoaded;
		}
	}
}
