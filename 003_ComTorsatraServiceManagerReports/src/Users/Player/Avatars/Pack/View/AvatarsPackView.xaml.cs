/*
 * Handles drag and drop on the DevExpress grid view of avatars. Dragging grid records is allowed
 * as a move. Dropping outside files is allowed as a copy when at least one path exists, and those
 * files go to the view model's AddFromFilesCommand. Dragging records out first exports them to
 * temporary files, which are offered as a file drop.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack.View
{
	public partial class AvatarsPackView : UserControl
	{
		public AvatarsPackView()
		{
			InitializeComponent();
		}

		private void DataViewBase_OnDragRecordOver(object? sender, DragRecordOverEventArgs args)
		{
			if (args.Data.GetDataPresent(typeof(RecordDragDropData)))
			{
				args.Effects = DragDropEffects.Move;
				args.Handled = true;
			}
			else if (args.Data.GetData(DataFormats.FileDrop) is IEnumerable<string> fileNames
			         && fileNames.Where(File.Exists).Any())
			{
				args.Effects = DragDropEffects.Copy;
				args.Handled = true;
			}
		}

		private void DataViewBase_OnDropRecord(object? sender, DropRecordEventArgs args)
		{
			// A drop that carries grid records is not processed here, so only outside files get
			// imported.
			if (args.Data.GetDataPresent(typeof(RecordDragDropData)))
				return;
			if (args.Data.GetData(DataFormats.FileDrop) is IEnumerable<string> fileNames)
			{
				var viewModel = DataContext as AvatarsPackViewModel;
				viewModel?.AddFromFilesCommand.Execute(fileNames.Where(File.Exists));
			}
		}

		private void DataViewBase_OnStartRecordDrag(object sender, StartRecordDragEventArgs e)
		{
			var fileNames = AvatarsPackViewModel.ExportImagesForDragAndDrop(e.Records.Cast<AvatarContent>());
			e.Data.SetData(DataFormats.FileDrop, fileNames);
			e.AllowedEffects = DragDropEffects.Copy | DragDropEffects.Move;
			e.Handled = true;
		}

		private void DataViewBase_OnCompleteRecordDragDrop(object sender, CompleteRecordDragDropEventArgs e)
		{
			// Only a copy completion is marked handled; any other effect is left for the grid to
			// process.
			if (e.Effects == DragDropEffects.Copy)
				e.Handled = true;
		}
	}
}
