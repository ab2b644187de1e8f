/*
 * Publishes one or more avatars packs at once. The base PublishViewModel receives each pack's
 * schedule and the clock, and the pack ids are kept for Save. Save sends the ids, the archive
 * flag, the archive date and the time zone to the repository's Publish and reports the result
 * through OnSave.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Schedule.View;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack.View
{
	public class PublishAvatarsPackViewModel : PublishViewModel
	{
		private readonly BLBaseGUID[] packIds;
		private readonly IAvatarsPackRepository repository;

		public PublishAvatarsPackViewModel(IReadOnlyCollection<AvatarsPack> packs,
			IClock clock, IAvatarsPackRepository repository)
			: base(packs.Select(pack => pack.Schedule).ToList(), clock)
		{
			this.repository = repository;
			packIds = packs.Select(pack => pack.Id).ToArray();
		}

		/// <summary>
		/// True when the base class's SelectedCount equals one.
		/// </summary>
		public bool SinglePack => SelectedCount == 1;

		protected override async Task Save()
		{
			var args = new PublishAvatarPacksArgs(packIds, IsArchive, ArchiveDate, timeZone);
			var saved = await repository.Publish(args);
			
			OnSave(saved);
		}
	}
}
