// Stand-in for the DevExpress WPF card view (DevExpress.Xpf.Grid): only the members this program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Delegate of CardView.DragRecordOver.
    /// </summary>
    public delegate void DragRecordOverEventHandler(object sender, DragRecordOverEventArgs e);

    /// <summary>
    /// Delegate of CardView.DropRecord.
    /// </summary>
    public delegate void DropRecordEventHandler(object sender, DropRecordEventArgs e);

    /// <summary>
    /// Delegate of CardView.StartRecordDrag.
    /// </summary>
    public delegate void StartRecordDragEventHandler(object sender, StartRecordDragEventArgs e);

    /// <summary>
    /// Delegate of CardView.CompleteRecordDragDrop.
    /// </summary>
    public delegate void CompleteRecordDragDropEventHandler(object sender, CompleteRecordDragDropEventArgs e);

    /// <summary>
    /// Shows the grid's rows as cards that wrap, with selection and drag and drop of records.
    /// </summary>
    public class CardView : GridViewBase
    {
        private readonly ListBox listBox;
        private Point? dragStart;

        /// <summary>
        /// Creates the view.
        /// </summary>
        public CardView()
        {
            this.listBox = new ListBox { SelectionMode = SelectionMode.Extended };
            this.listBox.ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
            ScrollViewer.SetHorizontalScrollBarVisibility(this.listBox, ScrollBarVisibility.Disabled);
            this.listBox.SelectionChanged += (sender, args) => PublishSelection(this.listBox.SelectedItems.Cast<object>());
            this.listBox.PreviewMouseLeftButtonDown += (sender, args) => this.dragStart = args.GetPosition(this.listBox);
            this.listBox.PreviewMouseMove += OnPreviewMouseMove;
            this.listBox.DragOver += OnDragOver;
            this.listBox.Drop += OnDrop;
            this.listBox.Loaded += (sender, args) => this.listBox.AllowDrop = AllowDragDrop;
        }

        /// <summary>
        /// Raised while data is dragged over the view; a handler sets Effects and Handled to allow a drop.
        /// </summary>
        public event DragRecordOverEventHandler DragRecordOver;

        /// <summary>
        /// Raised when data is dropped on the view.
        /// </summary>
        public event DropRecordEventHandler DropRecord;

        /// <summary>
        /// Raised when a drag of records starts.
        /// </summary>
        public event StartRecordDragEventHandler StartRecordDrag;

        /// <summary>
        /// Raised when a drag of records ended.
        /// </summary>
        public event CompleteRecordDragDropEventHandler CompleteRecordDragDrop;

        /// <summary>
        /// Whether records can be dragged and data dropped.
        /// </summary>
        public bool AllowDragDrop { get; set; }

        internal override FrameworkElement CreatePresenter()
        {
            this.listBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(GridControl.ItemsSource)) { Source = DataControl });
            this.listBox.AllowDrop = AllowDragDrop;
            return this.listBox;
        }

        internal override void SelectPresenterRows(IList<object> rows)
        {
            foreach (object row in rows)
            {
                if (!this.listBox.SelectedItems.Contains(row))
                {
                    this.listBox.SelectedItems.Add(row);
                }
            }
        }

        internal override IEnumerable<object> GetSelectedRows()
        {
            return this.listBox.SelectedItems.Cast<object>().ToList();
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!AllowDragDrop || e.LeftButton != MouseButtonState.Pressed || this.dragStart == null || this.listBox.SelectedItems.Count == 0)
            {
                return;
            }
            Vector moved = e.GetPosition(this.listBox) - this.dragStart.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }
            this.dragStart = null;
            IList records = this.listBox.SelectedItems.Cast<object>().ToList();
            var data = new DataObject(typeof(RecordDragDropData), new RecordDragDropData(records));
            var start = new StartRecordDragEventArgs(records, data) { AllowedEffects = DragDropEffects.Move };
            StartRecordDrag?.Invoke(this, start);
            DragDropEffects effects = DragDrop.DoDragDrop(this.listBox, data, start.AllowedEffects);
            CompleteRecordDragDrop?.Invoke(this, new CompleteRecordDragDropEventArgs(records, effects));
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            var args = new DragRecordOverEventArgs(e.Data) { Effects = DragDropEffects.None };
            DragRecordOver?.Invoke(this, args);
            e.Effects = args.Handled ? args.Effects : DragDropEffects.None;
            e.Handled = true;
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            DropRecord?.Invoke(this, new DropRecordEventArgs(e.Data));
            if (e.Data.GetDataPresent(typeof(RecordDragDropData)))
            {
                MoveRecords((RecordDragDropData)e.Data.GetData(typeof(RecordDragDropData)), e);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Moves records dragged inside the view before the card they were dropped on.
        /// </summary>
        private void MoveRecords(RecordDragDropData dragData, DragEventArgs e)
        {
            IList rows = (DataControl?.ItemsSource as IList);
            if (rows == null || rows.IsReadOnly || rows.IsFixedSize)
            {
                return;
            }
            object target = null;
            for (var current = this.listBox.InputHitTest(e.GetPosition(this.listBox)) as DependencyObject; current != null && target == null; current = VisualTreeHelper.GetParent(current))
            {
                target = (current as ListBoxItem)?.DataContext;
            }
            List<object> moved = dragData.Records.Cast<object>().Where(rows.Contains).ToList();
            if (target == null || moved.Contains(target))
            {
                return;
            }
            foreach (object record in moved)
            {
                rows.Remove(record);
            }
            int index = rows.IndexOf(target);
            foreach (object record in moved)
            {
                rows.Insert(index++, record);
            }
        }
    }
}
