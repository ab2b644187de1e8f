using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Find;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack.View;
using Com.Torsatra.ServiceManager.ReportsBase;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack
{
	/// <summary>
	/// Opens the editor of a new avatar pack from the server tree.
	/// </summary>
	internal class CreateAvatarsPackAction : ServerTreeAction
	{
		protected override string Permission => "Create avatars pack";

		public override string GetCaption() => "Create avatars pack";

		protected override void Execute(IServer server)
		{
			new AvatarsPackWindow(AvatarsPackViewModel.CreatePack(new AvatarsPackRepository(server), new SessionContext(server))).Show();
		}
	}

	/// <summary>
	/// Opens the selected avatar pack in its editor.
	/// </summary>
	internal class EditAvatarsPackAction : SingleSelectionAction
	{
		protected override string Permission => "Edit avatars pack";

		public override string GetCaption() => "Edit avatars pack";

		protected override void Execute(BLBase selectedObject)
		{
			var pack = (BLAvatarsPackListItem)selectedObject;
			new AvatarsPackWindow(AvatarsPackViewModel.EditPack(pack.Id, pack.IsSystem, new AvatarsPackRepository(pack.Server), new SessionContext(pack.Server))).Show();
		}
	}

	/// <summary>
	/// Opens the selected avatar pack read-only.
	/// </summary>
	internal class ViewAvatarsPackAction : SingleSelectionAction
	{
		protected override string Permission => "View avatars pack";

		public override string GetCaption() => "View avatars pack";

		protected override void Execute(BLBase selectedObject)
		{
			var pack = (BLAvatarsPackListItem)selectedObject;
			new AvatarsPackWindow(AvatarsPackViewModel.ViewPack(pack.Id, pack.IsSystem, new AvatarsPackRepository(pack.Server), new SessionContext(pack.Server))).Show();
		}
	}

	/// <summary>
	/// Publishes the selected standard avatar packs, with one archive date for all; the system
	/// pack is not published, so a selection with it is not either.
	/// </summary>
	internal class PublishAvatarsPacksAction : MultiSelectionReportAction
	{
		protected override string Permission => "Publish avatars packs";

		public override string GetCaption() => "Publish avatars packs";

		protected override bool CheckState(IList<BLBase> selectedObjects)
		{
			return selectedObjects.Cast<BLAvatarsPackListItem>().All(pack => !pack.IsSystem);
		}

		protected override async void Execute(IList<BLBase> selectedObjects, IServer server)
		{
			var repository = new AvatarsPackRepository(server);
			var packs = new List<AvatarsPack>();
			foreach (var row in selectedObjects.Cast<BLAvatarsPackListItem>())
			{
				var pack = await repository.Get(row.Id);
				if (!pack.IsLoaded)
				{
					MessageHelper.ShowErrorMessage("The avatars pack " + row.Name + " could not be loaded.");
					return;
				}

				packs.Add(pack.Value);
			}

			new PublishAvatarsPackWindow(new PublishAvatarsPackViewModel(packs, SystemClock.Instance, repository)).Show();
		}
	}
}
