/*
 * Base converter between a LinkedRange and its text. Convert passes the range and an N-format
 * string to the subclass's FormatRange. ConvertBack splits the text into one or two numbers,
 * rounds them to the precision given as the converter parameter and builds a LinkedRange. It
 * returns null for any text it cannot read.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges
{
    public abstract class LinkedRangeConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is LinkedRange dateInterval))
            {
                return string.Empty;
            }

            var precision = GetPrecision(parameter);
            // Example: parameter 2 gives the format "N2"; no parameter gives "N0".
            return this.FormatRange(dateInterval, $"N{precision}");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this.ConvertBack(value, parameter);
        }

        #endregion

        protected abstract string FormatRange(LinkedRange range, string precision);

        public LinkedRange ConvertBack(object value, object parameter)
        {
            var precision = GetPrecision(parameter);
            if (value == null)
            {
                return null;
            }

            // Example: "5 – 10" splits into "5 " and " 10", which decimal.TryParse accepts with
            // their spaces; "5-" leaves one part and gives a single-value range.
            var dateRange = this.ParseValue(value.ToString().Trim());
            if (dateRange.Length < 1 || dateRange.Length > 2)
            {
                return null;
            }

            var from = dateRange[0];
            if (!decimal.TryParse(from, out var fromValue))
            {
                return null;
            }

            if (dateRange.Length == 1)
            { 
                // Math.Round rounds halves to even: 2.345 at precision 2 becomes 2.34.
                fromValue = Math.Round(fromValue, precision);
                return new LinkedRange(fromValue);
            }

            var to = dateRange[1];
            decimal? toValue = null;
            var isDecimal = decimal.TryParse(to, out var toDecimalValue);

            // A To of zero or below is dropped, leaving the range open-ended, the same as a blank
            // To.
            if (isDecimal && toDecimalValue > 0)
            {
                toValue = toDecimalValue;
            }
            
            if (!isDecimal && !string.IsNullOrWhiteSpace(to))
            {
                return null;
            }

            fromValue = Math.Round(fromValue, precision);

            if (toValue != null)
            {
                toValue = Math.Round(toValue.Value, precision);
            }

            return new LinkedRange(fromValue, toValue);
        }

        /// <summary>
        /// Only a boxed int is accepted; null means zero decimals.
        /// </summary>
        private static int GetPrecision(object parameter)
        {
            if (parameter == null)
            {
                return 0;
            }

            if (!(parameter is int))
            {
                throw new ArgumentOutOfRangeException(
                    $"Unsupported {nameof(parameter)} type {parameter.GetType()}");
            }

            return (int)parameter;
        }

        /// <summary>
        /// Splits on hyphen and en dash and drops empty parts, so a leading minus sign is read as a
        /// separator: "-5" parses as 5.
        /// </summary>
        protected virtual string[] ParseValue(string value)
        {
            return value
                .Split(new[] { '-', '–' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
