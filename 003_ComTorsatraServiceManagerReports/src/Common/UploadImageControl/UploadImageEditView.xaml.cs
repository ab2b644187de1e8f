/*
 * Code-behind for the image editor control. It passes a dropped image file to the
 * UploadImageViewModel in DataContext and routes the paste command to that model's PasteCommand.
 * It also marks Delete and X key presses as handled.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl
{
    /// <summary>
    /// Interaction logic for UploadImageEditView.xaml
    /// </summary>
    public partial class UploadImageEditView : UserControl
    {
        public UploadImageEditView()
        {
            InitializeComponent();
        }

        private void OnImageEditDrop(object sender, DragEventArgs args)
        {
            // Only the first dropped file is used. The drop is ignored when no file list is
            // present or DataContext is not an UploadImageViewModel.
            var fileNames = args.Data.GetData(DataFormats.FileDrop) as string[];
            if (fileNames is not { Length: > 0 })
            {
                return;
            }

            if (DataContext is not UploadImageViewModel viewModel)
            {
                return;
            }

            viewModel.SetImageFromFile(fileNames.First());
        }

        private void OnDragOver(object sender, DragEventArgs args)
        {
            var filenames = args.Data.GetData(DataFormats.FileDrop) as string[];

            // Drags that carry no file list return without setting Effects or Handled.
            if (filenames is not { Length: > 0 })
            {
                return;
            }

            var allowedExtensions = new[] { ".png", ".gif", ".jpg", ".jpeg", ".jpe", ".jfif" };
            // Only the first file's extension is checked; a match allows a Copy drop and anything
            // else is refused with None.
            bool isAllowedExtension = allowedExtensions.Contains(Path.GetExtension(filenames.First()));
            args.Effects = isAllowedExtension ? DragDropEffects.Copy : DragDropEffects.None;
            // Handled is set so that the effect chosen here is the one the drag uses.
            args.Handled = true;
        }

        private void OnPasteExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            if (DataContext is UploadImageViewModel viewModel)
            {
                viewModel.PasteCommand.Execute(null);
            }
        }

        private void OnCanPasteExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Paste is enabled only while DataContext is an UploadImageViewModel whose
            // PasteCommand can execute.
            e.CanExecute = DataContext is UploadImageViewModel viewModel && viewModel.PasteCommand.CanExecute(null);
        }

        private void OnCheckKeyDown(object sender, KeyEventArgs args)
        {
            // Delete and X are marked handled so the editor does not process these keys.
            switch (args.Key)
            {
                case Key.Delete:
                case Key.X:
                {
                    args.Handled = true;
                    break;
                }
            }
        }
    }
}
