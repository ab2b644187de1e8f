/*
 * Picks how a report column's values are turned into export data, based on the column's property
 * type. The order of the checks decides which converter is used.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// Money columns export amount (and currency), numbers, dates and booleans their value, and
    /// everything else its text.
    /// </summary>
    public class ExportDataConverterFactory : IExportDataConverterFactory
    {
        public IExportDataConverter CreateConverter(Type propertyType, IPropertyDescriptor propertyDescriptor, MoneyExportSettings settings)
        {
            // Any type that implements or derives from IMoney, IMoney included, takes this branch
            // before the other checks are made.
            if (typeof(IMoney).IsAssignableFrom(propertyType))
            {
                return new ExportMoneyDataConverter(propertyDescriptor, settings);
            }

            // typeof(DateTime?) differs from typeof(DateTime), so these two comparisons do not
            // match a nullable date or bool.
            if (TypeHelper.IsNumeric(propertyType) || propertyType == typeof(DateTime) || propertyType == typeof(bool))
            {
                return new ExportValueDataConverter(propertyDescriptor);
            }

            return new ExportObjectToStringConverter(propertyDescriptor);
        }
    }
}
