/*
 * Chooses a template for each grid cell from the column's descriptor and the cell's current field
 * value. It checks in a fixed order: link (plain or with icon), memo, icon, HTML, then font-style
 * formatter. It returns null when none of these applies, or when the item is not a cell or the row
 * is null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using DevExpress.Xpf.Grid;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    public class CellTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate FormattersTemplate { get; set; }
        public DataTemplate MemoFormattersTemplate { get; set; }
        public DataTemplate HtmlFormattersTemplate { get; set; }
        public DataTemplate IconFormattersTemplate { get; set; }

        public DataTemplate HyperLinkEditTemplate { get; set; }
        public DataTemplate IconHyperLinkEditTemplate { get; set; }


        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(item is GridCellData data)) return null;
            // The explicit cast gives null for a null row, which the next line handles; a row of
            // any other type makes it throw.
            var rowdata = (System.Dynamic.ExpandoObject)data.Row;
            if (rowdata == null) return null;

            var columnViewModel = (ColumnViewModel)data.Column.DataContext;
            var propertyDescriptor = columnViewModel.PropertyDescriptor;
            // The expando row is unwrapped to its report object, and that object's field value
            // drives every later check.
            var rowObject = BaseReportGridViewModel.GetReportObject(rowdata);
            var descWrapper = columnViewModel.PropDescWrapper;
            var fieldValue = descWrapper.GetValue(rowObject);

            // first try link (hyperlink editor for instance)
            if (((BaseReportGridViewModel)data.View.DataContext).IsLinkField(descWrapper, fieldValue))
            {
                // Links win over every other template; if the descriptor supplies an image for the
                // value, the icon variant is used.
                if (propertyDescriptor?.GetImage(fieldValue, rowObject) == null) return HyperLinkEditTemplate;
                return IconHyperLinkEditTemplate;
            }

            var objDescriptor = ((BaseReportGridViewModel)data.View.DataContext).ObjectPropertiesDescriptor;
            // Memo checks are skipped only when DoNotCollapseRow is true; a null
            // ObjectPropertiesDescriptor counts as collapsible.
            if (objDescriptor?.DoNotCollapseRow != true)
            {
                // For show-as-memo fields, the raw value must be a non-blank string. A
                // show-as-memo field holding "  " falls through to the later checks, even if the
                // descriptor marks it as memo.
                if (descWrapper.IsShowAsMemo)
                {
                    if (fieldValue is string s && !string.IsNullOrWhiteSpace(s)) return MemoFormattersTemplate;
                }
                else if (columnViewModel.PropertyDescriptorViewModel.IsMemo && propertyDescriptor?.GetValue(fieldValue, rowObject) != null)
                {
                    return MemoFormattersTemplate;
                }
            }

            // Without a descriptor, none of the remaining templates can apply.
            if (propertyDescriptor == null) return null;

            if (propertyDescriptor.GetImage(fieldValue, rowObject) != null) return IconFormattersTemplate;

            var value = propertyDescriptor.GetValue(fieldValue, rowObject);
            if (value == null) return null;

            // HTML is used only for a non-blank string that the descriptor marks as HTML.
            if (propertyDescriptor.IsHtml && value is string vStr && !string.IsNullOrWhiteSpace(vStr)) return HtmlFormattersTemplate;

            // Returns the plain formatter template only when a font-style formatter exists;
            // otherwise null.
            return propertyDescriptor.FontStyleFormatter != null ? FormattersTemplate : null;
        }
    }
}
