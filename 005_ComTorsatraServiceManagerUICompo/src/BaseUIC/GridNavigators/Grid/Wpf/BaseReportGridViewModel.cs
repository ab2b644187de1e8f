using System;
using System.Collections.Generic;
using System.Dynamic;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    /// <summary>
    /// Base of the WPF grid reports. A grid row is an ExpandoObject with one member per report property
    /// plus the row's object.
    /// </summary>
    public abstract class BaseReportGridViewModel : MultiObjectsReportViewModel
    {
        /// <summary>
        /// The row member that holds the row's object.
        /// </summary>
        public const string REPORT_OBJECT_FIELD = "ReportObject";

        protected BaseReportGridViewModel(BaseReportData reportData)
            : base(reportData)
        {
        }

        public IObjectPropertiesDescriptor ObjectPropertiesDescriptor => ReportData.ObjectPropertiesDescriptor;

        public bool EnableCopyAndExportData => ReportData.EnableCopyAndExportData;

        public IFormatProvider FormatProvider => ReportData.FormatProvider;

        /// <summary>
        /// The object of a grid row; null when the row holds none.
        /// </summary>
        public static BLBase GetReportObject(ExpandoObject row)
        {
            var members = (IDictionary<string, object>)row;
            return members.TryGetValue(REPORT_OBJECT_FIELD, out var obj) ? obj as BLBase : null;
        }

        /// <summary>
        /// A grid row for the object: its converted property values and the object itself.
        /// </summary>
        protected ExpandoObject CreateRow(BLBase obj)
        {
            var row = new ExpandoObject();
            FillRow(row, obj);
            return row;
        }

        protected void FillRow(ExpandoObject row, BLBase obj)
        {
            var members = (IDictionary<string, object>)row;
            foreach (var descriptor in ReportData.ReportDescriptors)
            {
                members[descriptor.Name] = ReportData.ConvertValue(descriptor, descriptor.GetValue(obj));
            }
            members[REPORT_OBJECT_FIELD] = obj;
        }
    }
}
