/*
 * Describes how a payment system settings row appears in a report grid: which row properties are
 * shown, and how each value becomes display text and color. Configure registers the columns. The
 * static formatters below are passed to those columns as callbacks that receive the cell value
 * together with the whole row. The name column renders markup, the deposit and cashout columns
 * share one text formatter and one color formatter, and the currency column shortens long lists.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings
{
    using Base.Property;
    using Com.Torsatra.ServiceManager.UIComponents;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    internal class PaymentSystemSettingsRowReportPropertiesDescriptor : ReportObjectPropertiesDescriptor<BLPaymentSystemSettingsRow>
    {
        /// <summary>
        /// A list longer than MAX_VISIBLE_COUNT is cut to VISIBLE_COUNT entries plus a count of the
        /// rest; a list at or under the maximum is shown whole.
        /// </summary>
        private const int MAX_VISIBLE_COUNT = 10;
        private const int VISIBLE_COUNT = 7;
        public override void Configure()
        {
            HasDoNotCollapseRow();
            WithProperty(paymentSystemSettingsRow => paymentSystemSettingsRow.PaymentSystemName)
                .HasValueFormatter(FormatName)
                .AsHtml()
                .AsMemo();
            WithProperty(row => row.Icon)
                .HasResourceName("Resources.xaml")
                .HasValueTemplateKey("Icon");
            WithProperty(row => row.Deposits)
                .HasValueFormatter(FormatEnabledOn)
                .HasColorFormatter(FormatEnabledOnColor)
                .AsMemo();
            WithProperty(row => row.Cashouts)
                .HasValueFormatter(FormatEnabledOn)
                .HasColorFormatter(FormatEnabledOnColor)
                .AsMemo();
            WithProperty(paymentSystemSettingsRow => paymentSystemSettingsRow.Currencies)
                .HasValueFormatter(FormatCurrencies)
                .AsMemo();
        }

        /// <summary>
        /// Shows the name once when it matches the type name; otherwise the type name is added on a
        /// second line, smaller and gray. The {2} interpolates the literal 2, giving
        /// &lt;size=2&gt;.
        /// </summary>
        private static string FormatName(string customName, BLPaymentSystemSettingsRow report)
        {
            var typeName = report.PaymentSystemTypeName;
            if (customName == typeName)
            {
                return customName;
            }

            var typeNameWithFontSize = $@"<size={2}>{typeName}</size>";
            var grayedTypeName = $@"<color=gray>{typeNameWithFontSize}</color>";

            return customName + "<br>" + grayedTypeName;
        }

        private static string FormatEnabledOn(IReadOnlyList<string> faces, BLPaymentSystemSettingsRow report)
        {
            if (faces == null)
            {
                return string.Empty;
            }

            // A non-empty list on an enabled row shows one face per line; an empty list or a
            // disabled row both show Disabled.
            return faces.Any() && report.IsEnabled ? string.Join("\r\n", faces) : "Disabled";
        }

        private static Color? FormatEnabledOnColor(IReadOnlyList<string> faces, BLPaymentSystemSettingsRow report)
        {
            // Gray in the same cases where FormatEnabledOn shows Disabled; null leaves the grid's
            // default color.
            return !faces.Any() || !report.IsEnabled ? (Color?)UserColors.GrayColor : null;
        }

        private static string FormatCurrencies(IReadOnlyList<string> currencies)
        {
            if (!currencies.Any())
            {
                return string.Empty;
            }

            var count = currencies.Count;

            if (count <= MAX_VISIBLE_COUNT)
            {
                return string.Join(", ", currencies);
            }

            // Example: 12 currencies exceed 10, so the first 7 are joined and 12 - 7 = 5 gives "
            // and 5 more".
            var visibleCurrencies = string.Join(", ", currencies.Take(VISIBLE_COUNT));
            var unusedCurrenciesCount = count - VISIBLE_COUNT;

            return string.Concat(visibleCurrencies, $" and {unusedCurrenciesCount} more");
        }
    }
}
