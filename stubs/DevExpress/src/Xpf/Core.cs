// Stand-in for DevExpress WPF core controls (DevExpress.Xpf.Core): only the members this program calls.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// The window the program's WPF windows derive from.
    /// </summary>
    public class DXWindow : Window
    {
        /// <summary>
        /// Whether the window shows its icon in the title bar.
        /// </summary>
        public bool ShowIcon { get; set; } = true;
    }

    /// <summary>
    /// A tab control that tells when its items change.
    /// </summary>
    public class DXTabControl : TabControl
    {
        /// <summary>
        /// Raised after the tab items changed.
        /// </summary>
        public event EventHandler<NotifyCollectionChangedEventArgs> ItemsChanged;

        /// <summary>
        /// Raises ItemsChanged.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            ItemsChanged?.Invoke(this, e);
        }
    }

    /// <summary>
    /// A push button.
    /// </summary>
    public class SimpleButton : Button
    {
    }

    /// <summary>
    /// The data format under which a grid carries its own dragged records.
    /// </summary>
    public class RecordDragDropData
    {
        /// <summary>
        /// Creates the drag data for the given records.
        /// </summary>
        public RecordDragDropData(IList records)
        {
            Records = records;
        }

        /// <summary>
        /// The dragged records.
        /// </summary>
        public IList Records { get; }
    }

    /// <summary>
    /// Raised while records or files are dragged over a grid view.
    /// </summary>
    public class DragRecordOverEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments for the dragged data.
        /// </summary>
        public DragRecordOverEventArgs(IDataObject data)
        {
            Data = data;
        }

        /// <summary>
        /// The dragged data.
        /// </summary>
        public IDataObject Data { get; }

        /// <summary>
        /// The drop effects the handler allows.
        /// </summary>
        public DragDropEffects Effects { get; set; }
    }

    /// <summary>
    /// Raised when records or files are dropped on a grid view.
    /// </summary>
    public class DropRecordEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments for the dropped data.
        /// </summary>
        public DropRecordEventArgs(IDataObject data)
        {
            Data = data;
        }

        /// <summary>
        /// The dropped data.
        /// </summary>
        public IDataObject Data { get; }
    }

    /// <summary>
    /// Raised when the user starts dragging records out of a grid view.
    /// </summary>
    public class StartRecordDragEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments for the dragged records.
        /// </summary>
        public StartRecordDragEventArgs(IList records, IDataObject data)
        {
            Records = records;
            Data = data;
        }

        /// <summary>
        /// The dragged records.
        /// </summary>
        public IList Records { get; }

        /// <summary>
        /// The data the drag carries; handlers may add formats.
        /// </summary>
        public IDataObject Data { get; }

        /// <summary>
        /// The drop effects the drag allows.
        /// </summary>
        public DragDropEffects AllowedEffects { get; set; }
    }

    /// <summary>
    /// Raised when a drag of records out of a grid view ended.
    /// </summary>
    public class CompleteRecordDragDropEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Creates the arguments for the ended drag.
        /// </summary>
        public CompleteRecordDragDropEventArgs(IList records, DragDropEffects effects)
        {
            Records = records;
            Effects = effects;
        }

        /// <summary>
        /// The dragged records.
        /// </summary>
        public IList Records { get; }

        /// <summary>
        /// The effect the drop had.
        /// </summary>
        public DragDropEffects Effects { get; }
    }
}
