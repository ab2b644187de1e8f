using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// The currencies of the money values of the exported rows. When they all share one currency, the
    /// export names it once in a header instead of in every row.
    /// </summary>
    public class MoneyExportSettings
    {
        public MoneyExportSettings(IReadOnlyList<BLBase> objects, IReadOnlyList<PropDescWrapper> propertyDescriptors,
            IMoneyExportFormatter formatProvider)
        {
            FormatProvider = formatProvider;
            var moneyDescriptors = propertyDescriptors
                .Where(descriptor => typeof(IMoney).IsAssignableFrom(descriptor.GetInnerProperty()))
                .ToList();
            CurrencyCodes = objects
                .SelectMany(obj => moneyDescriptors.Select(descriptor => descriptor.GetValue(obj)))
                .OfType<IMoney>()
                .Select(formatProvider.FormatCurrencyCode)
                .Distinct()
                .ToList();
        }

        public IMoneyExportFormatter FormatProvider { get; }

        /// <summary>
        /// The distinct currency codes in the order they first occur.
        /// </summary>
        public IReadOnlyList<string> CurrencyCodes { get; }

        /// <summary>
        /// True when all money values have one currency; false without money values.
        /// </summary>
        public bool IsSingleReportCurrency => CurrencyCodes.Count == 1;
    }
}
