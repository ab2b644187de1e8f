using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// The number format of an exported column's first cell: the property's display format, else a
    /// date-time, money or number format. Formatted values are text and get none.
    /// </summary>
    public static class ExportStylesFactory
    {
        private const string DATE_TIME_FORMAT = "yyyy-mm-dd hh:mm:ss";
        private const string MONEY_FORMAT = "#,##0.00";
        private const string NUMBER_FORMAT = "#,##0.##";

        public static IReadOnlyList<ExportStyle> CreateStyles(PropDescWrapper propDescWrapper, IPropertyDescriptor propertyDescriptor)
        {
            var type = propDescWrapper.GetInnerProperty();
            string format = null;
            if (propertyDescriptor?.ValueFormatter == null)
            {
                if (type == typeof(DateTime))
                {
                    format = DATE_TIME_FORMAT;
                }
                else if (typeof(IMoney).IsAssignableFrom(type))
                {
                    format = MONEY_FORMAT;
                }
                else if (TypeHelper.IsNumeric(type))
                {
                    format = NUMBER_FORMAT;
                }
            }

            return new List<ExportStyle> { new ExportStyle { Format = format } };
        }
    }
}
