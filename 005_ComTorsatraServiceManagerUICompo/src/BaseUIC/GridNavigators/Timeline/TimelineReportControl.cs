/*
 * Shows timeline report items as rows of a details list view, each row tagged with a
 * TimelineAppointment that carries the item's object. SetData fills the appointment list, the
 * row-to-start map and the list together, and ClearData empties all three, so they always cover
 * the same rows. The header buttons page through the list. Once SetViewModel has been called, a
 * double-click passes the first selected appointment to the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraScheduler;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Timeline
{
    /// <summary>
    /// The WinForms view of a timeline report: one line per item with its row, period and caption, the
    /// shown period and the previous/next buttons above, the legend below. Each item is an appointment
    /// whose Id is the item's object; a double-click on a linked item opens the link.
    /// </summary>
    public class TimelineReportControl : BaseInvokeControl
    {
        private readonly Label captionLabel;
        private readonly Button prevButton;
        private readonly Button nextButton;
        private readonly Label labelsLabel;
        private readonly ListView listView;
        private readonly List<Appointment> appointments = new List<Appointment>();
        /// <summary>
        /// GoToDate looks up every list row here, so a row added without an entry would throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<ListViewItem, DateTime> itemStarts = new Dictionary<ListViewItem, DateTime>();
        private TimelineReportViewModel viewModel;

        public TimelineReportControl()
        {
            captionLabel = new Label { Dock = DockStyle.Fill, AutoSize = true, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
            prevButton = new Button { Dock = DockStyle.Left, AutoSize = true, Text = "<" };
            nextButton = new Button { Dock = DockStyle.Right, AutoSize = true, Text = ">" };
            prevButton.Click += (sender, e) => ScrollPage(-1);
            nextButton.Click += (sender, e) => ScrollPage(1);
            var header = new Panel { Dock = DockStyle.Top, Height = 28 };
            header.Controls.Add(captionLabel);
            header.Controls.Add(prevButton);
            header.Controls.Add(nextButton);
            labelsLabel = new Label { Dock = DockStyle.Bottom, AutoSize = true };
            listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = true, HideSelection = false };
            // Column 0 takes the category caption and column 3 the item caption; column 0's header
            // is set later by SetCategoryCaption.
            listView.Columns.Add(string.Empty);
            listView.Columns.Add("Start");
            listView.Columns.Add("End");
            listView.Columns.Add(string.Empty);
            listView.DoubleClick += OnDoubleClick;
            // The fill control is added first because WinForms docks the last-added control first.
            // The header and legend therefore claim the top and bottom edges, and the list view
            // gets the space left over.
            Controls.Add(listView);
            Controls.Add(header);
            Controls.Add(labelsLabel);
        }

        public IReadOnlyList<Appointment> SelectedObjects => listView.SelectedItems.Cast<ListViewItem>().Select(item => (Appointment)item.Tag).ToList();

        public IReadOnlyList<Appointment> AllAppointments => appointments;

        public void SetViewModel(TimelineReportViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public void SetCategoryCaption(string caption)
        {
            listView.Columns[0].Text = caption ?? string.Empty;
        }

        public void SetPrevCaption(string caption)
        {
            prevButton.Text = caption ?? "<";
        }

        public void SetNextCaption(string caption)
        {
            nextButton.Text = caption ?? ">";
        }

        public void SetLabels(IReadOnlyList<string> labels)
        {
            labelsLabel.Text = string.Join("   ", labels);
        }

        public void SetData(IReadOnlyList<TimelineCategory> categories, IReadOnlyList<TimelineItem> items)
        {
            // Clearing first makes each call replace the data instead of appending to it.
            ClearData();
            var categoryOrder = categories.ToList();
            // Items whose category is missing from the list get index -1 and sort first; within a
            // category, earlier starts come first. Example: categories [A, B] and items (B, 9:00),
            // (A, 10:00), (X, 8:00) give the order X, A, B.
            foreach (var item in items.OrderBy(item => categoryOrder.IndexOf(item.Category)).ThenBy(item => item.Start))
            {
                var appointment = new TimelineAppointment(item.Object);
                appointments.Add(appointment);
                var listViewItem = new ListViewItem(new[] { item.Category?.Caption, item.Start.ToString("g"), item.End.ToString("g"), item.Caption }) { Tag = appointment };
                itemStarts.Add(listViewItem, item.Start);
                listView.Items.Add(listViewItem);
            }
        }

        public void SetDateRange(DateTime startDate, DateTime endDate)
        {
            captionLabel.Text = $"{startDate:g} - {endDate:g}";
        }

        /// <summary>
        /// Scrolls to the first item that starts on or after the date.
        /// </summary>
        public void GoToDate(DateTime date)
        {
            // Rows are ordered by category before start, so this finds the first qualifying row in
            // list order, not always the earliest start. When no row qualifies, nothing scrolls.
            var item = listView.Items.Cast<ListViewItem>().FirstOrDefault(listViewItem => itemStarts[listViewItem] >= date);
            item?.EnsureVisible();
        }

        /// <summary>
        /// Scrolls the list one page up (-1) or down (1).
        /// </summary>
        private void ScrollPage(int direction)
        {
            if (listView.Items.Count == 0)
            {
                return;
            }

            var top = listView.TopItem?.Index ?? 0;
            // Rows per page are the client height divided by the font height plus 4 pixels, at
            // least 1. Example: a 200-pixel list with a 13-pixel font gives 200 / 17 = 11.
            var pageSize = Math.Max(1, listView.ClientSize.Height / Math.Max(1, listView.Font.Height + 4));
            // The target is clamped to the first and last rows. From top row 5 with 11 rows per
            // page, -1 gives 0 and 1 gives 16.
            var target = Math.Max(0, Math.Min(listView.Items.Count - 1, top + direction * pageSize));
            listView.Items[target].EnsureVisible();
        }

        public void ClearData()
        {
            appointments.Clear();
            itemStarts.Clear();
            listView.Items.Clear();
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            var appointment = SelectedObjects.FirstOrDefault();
            // Only the first selected appointment counts, even when several rows are selected.
            if (viewModel != null && appointment != null && viewModel.IsLinkField(appointment))
            {
                viewModel.OpenLink(appointment);
            }
        }

        /// <summary>
        /// An appointment that stands for one report object.
        /// </summary>
        private class TimelineAppointment : Appointment
        {
            public TimelineAppointment(object id)
            {
                Id = id;
            }

            public object Id { get; }
        }
    }
}
