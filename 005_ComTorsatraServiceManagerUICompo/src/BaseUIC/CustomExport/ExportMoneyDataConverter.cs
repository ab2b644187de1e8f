using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// Exports a money value as its amount; when the report mixes currencies, its currency code follows
    /// in the next cell.
    /// </summary>
    public sealed class ExportMoneyDataConverter : BaseExportDataConverter
    {
        private readonly MoneyExportSettings settings;

        public ExportMoneyDataConverter(IPropertyDescriptor propertyDescriptor, MoneyExportSettings settings)
            : base(propertyDescriptor)
        {
            this.settings = settings;
        }

        public override IReadOnlyList<ExportData> GetData(object objValue)
        {
            var money = (IMoney)objValue;
            var data = new List<ExportData> { new ExportData { Value = money.Value } };
            if (!settings.IsSingleReportCurrency)
            {
                data.Add(new ExportData { Value = settings.FormatProvider.FormatCurrencyCode(money) });
            }

            return data;
        }
    }
}
