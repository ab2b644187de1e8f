using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf;
using DevExpress.Xpf.Grid;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators
{
    /// <summary>
    /// A report view made of one grid bound to a BaseReportGridViewModel: its columns, rows and
    /// descriptors, as the custom XLS export reads them.
    /// </summary>
    public abstract class BaseReportColumnView : UserControl
    {
        protected abstract GridControl GridControl { get; }

        private BaseReportGridViewModel ViewModel => (BaseReportGridViewModel)GridControl.DataContext;

        public IReadOnlyList<GridColumn> Columns => GridControl.Columns.ToList();

        public IReadOnlyList<BLBase> GetObjects()
        {
            return ViewModel.GetObjects();
        }

        public IReadOnlyDictionary<string, PropDescWrapper> PropertyDescriptors => ViewModel.ReportDescriptorsDictionary;

        public IObjectPropertiesDescriptor ObjectPropertiesDescriptor => ViewModel.ObjectPropertiesDescriptor;

        public IFormatProvider FormatProvider => ViewModel.FormatProvider;
    }
}
