// Stand-in for DevExpress input masks (DevExpress.Data.Mask): only the members this program calls.
using System;
using System.Globalization;

namespace DevExpress.Data.Mask
{
    /// <summary>
    /// Keeps an editor's text within a mask.
    /// </summary>
    public abstract class MaskManager
    {
        /// <summary>
        /// Puts the given text into the editor; text the mask does not allow is changed or dropped.
        /// </summary>
        public abstract void SetInitialEditText(string initialEditText);

        /// <summary>
        /// The editor's text as the mask left it.
        /// </summary>
        public abstract string GetCurrentEditText();
    }

    /// <summary>
    /// A mask for numbers, given as a .NET numeric format string ("n2", "d", "#,##0.00").
    /// </summary>
    public class NumericMaskManager : MaskManager
    {
        private readonly string mask;
        private readonly CultureInfo culture;
        private readonly bool allowNullInput;
        private string currentText = string.Empty;

        /// <summary>
        /// Creates the mask.
        /// </summary>
        public NumericMaskManager(string mask, CultureInfo culture, bool allowNullInput)
        {
            this.mask = string.IsNullOrEmpty(mask) ? "d" : mask;
            this.culture = culture ?? CultureInfo.CurrentCulture;
            this.allowNullInput = allowNullInput;
        }

        /// <summary>
        /// Keeps a number with no more decimals than the mask allows as it was typed; a number with
        /// more decimals is rounded to the mask, anything else becomes empty (or 0 without null input).
        /// </summary>
        public override void SetInitialEditText(string initialEditText)
        {
            string text = initialEditText ?? string.Empty;
            if (text.Trim().Length == 0)
            {
                this.currentText = this.allowNullInput ? string.Empty : Format(0m);
                return;
            }
            if (!decimal.TryParse(text, NumberStyles.Number, this.culture, out decimal value))
            {
                this.currentText = this.allowNullInput ? string.Empty : Format(0m);
                return;
            }
            int decimals = DecimalPlaces(text);
            this.currentText = decimals <= Precision() ? text : Format(Math.Round(value, Precision()));
        }

        /// <summary>
        /// The editor's text as the mask left it.
        /// </summary>
        public override string GetCurrentEditText()
        {
            return this.currentText;
        }

        private string Format(decimal value)
        {
            return value.ToString("F" + Precision(), this.culture);
        }

        private int DecimalPlaces(string text)
        {
            string separator = this.culture.NumberFormat.NumberDecimalSeparator;
            string trimmed = text.Trim();
            int index = trimmed.LastIndexOf(separator, StringComparison.Ordinal);
            return index < 0 ? 0 : trimmed.Length - index - separator.Length;
        }

        /// <summary>
        /// The number of decimals the mask allows.
        /// </summary>
        private int Precision()
        {
            char kind = char.ToLowerInvariant(this.mask[0]);
            if (this.mask.Length <= 3 && "cdefgnp".IndexOf(kind) >= 0 && (this.mask.Length == 1 || char.IsDigit(this.mask[1])))
            {
                if (kind == 'd')
                {
                    return 0;
                }
                return this.mask.Length > 1 ? int.Parse(this.mask.Substring(1), CultureInfo.InvariantCulture) : this.culture.NumberFormat.NumberDecimalDigits;
            }
            int point = this.mask.IndexOf('.');
            if (point < 0)
            {
                return 0;
            }
            int count = 0;
            for (int i = point + 1; i < this.mask.Length && (this.mask[i] == '0' || this.mask[i] == '#'); i++)
            {
                count++;
            }
            return count;
        }
    }
}
