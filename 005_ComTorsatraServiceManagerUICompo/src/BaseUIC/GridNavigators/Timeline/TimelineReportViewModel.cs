/*
 * Shows report objects on a DevExpress scheduler timeline. TimelineReportData holds the
 * categories, items, date range and captions, and TimelineReportControl displays them and reports
 * appointments. Each appointment's Id holds its BLBase object, which is how selections and link
 * clicks map back to business objects. Init sets captions and labels, while ApplyData and AddData
 * push categories, items and the date range to the control.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;
using DevExpress.XtraScheduler;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Timeline
{
    public class TimelineReportViewModel : MultiObjectsReportViewModel
    {
        private readonly TimelineReportData reportData;
        private readonly TimelineReportControl timelineReportControl;

        public TimelineReportViewModel(TimelineReportData reportData, TimelineReportControl timelineReportControl) :
            base(reportData)
        {
            this.reportData = reportData;
            this.timelineReportControl = timelineReportControl;
            timelineReportControl.SetViewModel(this);
        }

        public override void Init()
        {
            // Only captions and labels are sent here; the categories and items reach the control
            // later through UpdateControl.
            timelineReportControl.SetCategoryCaption(reportData.CategoryCaption);

            timelineReportControl.SetPrevCaption(reportData.PrevCaption);
            timelineReportControl.SetNextCaption(reportData.NextCaption);
            timelineReportControl.SetLabels(reportData.Labels);
        }

        public override void ApplyData()
        {
            reportData.ApplyData();
            UpdateControl();
        }

        public override void AddData(IReadOnlyList<BLBase> objects)
        {
            reportData.AddObjects(objects);
            UpdateControl();
            // After adding, the view jumps to the start of the first timeline item, if there is
            // one.
            if (reportData.TimelineItems.Any())
            {
                timelineReportControl.GoToDate(reportData.TimelineItems.First().Start);
            }
        }

        public override bool IsFilled => reportData.IsFilled;

        private void UpdateControl()
        {
            timelineReportControl.SetData(reportData.TimelineCategories, reportData.TimelineItems);
            timelineReportControl.SetDateRange(reportData.StartDate, reportData.EndDate);
        }

        public override void ClearData()
        {
            // The control is cleared before the data it displays.
            timelineReportControl.ClearData();
            reportData.ClearData();
        }

        public override void Clear()
        {
            // ClearData runs first, clearing the control and the data, and then reportData.Clear
            // resets the report data as a whole.
            ClearData();
            reportData.Clear();
        }

        private static IReadOnlyList<BLBase> Convert(IReadOnlyList<Appointment> appointments)
        {
            return appointments.Select(GetObject).ToList();
        }

        public override IReadOnlyList<BLBase> SelectedObjects
        {
            get
            {
                IReadOnlyList<Appointment> selectedObjects = timelineReportControl.SelectedObjects;
                // An empty selection returns a new empty list without converting anything.
                return selectedObjects.Any() ? Convert(selectedObjects) : new List<BLBase>();
            }
        }

        public override IReadOnlyList<BLBase> GetObjects()
        {
            return Convert(timelineReportControl.AllAppointments);
        }

        private static BLBase GetObject(Appointment appointment)
        {
            // A null appointment yields null; otherwise its Id is cast to BLBase, which throws if
            // the Id holds anything else.
            return (BLBase)appointment?.Id;
        }

        public void OpenLink(Appointment appointment)
        {
            OpenLink(reportData.LinkName, GetObject(appointment));
        }

        public bool IsLinkField(Appointment appointment)
        {
            var linkName = reportData.LinkName;
            var obj = GetObject(appointment);
            // The report's single LinkName serves as the link field for every appointment; without
            // it, or without an object, the result is false.
            return linkName != null && obj != null && IsLinkField(linkName, obj);
        }

        public bool EnableCopyAndExportData => reportData.EnableCopyAndExportData;
    }
}
