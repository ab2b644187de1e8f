using System.Globalization;
using System.Text.RegularExpressions;
using Com.Torsatra.ServiceManager.BaseUI;

namespace Com.Torsatra.ServiceManager.Reports.Base
{
    /// <summary>
    /// The input masks the reports' editors share.
    /// </summary>
    public static class LocalValidityMasks
    {
        /// <summary>
        /// An amount of money: up to two decimals after the current culture's separator, negative allowed.
        /// </summary>
        public static ValidityData Currency => new ValidityData("-?[0-9]{1,15}(" + DecimalSeparator + "[0-9]{1,2})?", true);

        /// <summary>
        /// A whole number, negative allowed.
        /// </summary>
        public static readonly ValidityData Integer = new ValidityData("-?[0-9]{1,9}", true);
        public static readonly ValidityData Integer2 = new ValidityData("[0-9]{1,2}", true);
        public static readonly ValidityData Integer3 = new ValidityData("[0-9]{1,3}", true);

        /// <summary>
        /// A percent from 0 to 100 with up to two decimals after the current culture's separator.
        /// </summary>
        public static ValidityData Percent => new ValidityData("(100(" + DecimalSeparator + "0{1,2})?|[0-9]{1,2}(" + DecimalSeparator + "[0-9]{1,2})?)", true);

        /// <summary>
        /// A promotional code: letters and digits.
        /// </summary>
        public static readonly ValidityData PromoCode = new ValidityData("[A-Za-z0-9]{1,32}", true);

        /// <summary>
        /// The decimal separator the forms parse numbers by; the other one is refused.
        /// </summary>
        private static string DecimalSeparator => Regex.Escape(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
    }
}
