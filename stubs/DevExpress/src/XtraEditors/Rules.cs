// Stand-in for DevExpress WinForms validation rules and format rules (DevExpress.XtraEditors, .DXErrorProvider): only the members this program calls.
using System;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// How a data bar bound is given.
    /// </summary>
    public enum FormatConditionValueType
    {
        /// <summary>From the column's values.</summary>
        Automatic,
        /// <summary>A fixed number.</summary>
        Number,
        /// <summary>A percent of the column's range.</summary>
        Percent
    }

    /// <summary>
    /// A format rule that draws a bar whose length shows a cell's number between Minimum and Maximum.
    /// </summary>
    public class FormatConditionRuleDataBar
    {
        /// <summary>
        /// Whether negative values draw to the left of an axis.
        /// </summary>
        public bool AllowNegativeAxis { get; set; } = true;

        /// <summary>
        /// The value of an empty bar.
        /// </summary>
        public decimal Minimum { get; set; }

        /// <summary>
        /// The value of a full bar.
        /// </summary>
        public decimal Maximum { get; set; }

        /// <summary>
        /// How Minimum is given.
        /// </summary>
        public FormatConditionValueType MinimumType { get; set; }

        /// <summary>
        /// How Maximum is given.
        /// </summary>
        public FormatConditionValueType MaximumType { get; set; }

        /// <summary>
        /// The bar's colours.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>
        /// Turns a cell value into the number the bar shows, or null for no bar.
        /// </summary>
        protected virtual decimal? ConvertToNumeric(object value)
        {
            if (value == null || value is string || !(value is IConvertible))
            {
                return null;
            }
            try
            {
                return Convert.ToDecimal(value);
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
            {
                return null;
            }
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>
    /// How serious a validation error is.
    /// </summary>
    public enum ErrorType
    {
        /// <summary>No error.</summary>
        None,
        /// <summary>The default kind.</summary>
        Default,
        /// <summary>Information.</summary>
        Information,
        /// <summary>A warning.</summary>
        Warning,
        /// <summary>A critical error.</summary>
        Critical
    }

    /// <summary>
    /// How a value is compared with another control's value.
    /// </summary>
    public enum CompareControlOperator
    {
        /// <summary>Equal.</summary>
        Equals,
        /// <summary>Not equal.</summary>
        NotEquals,
        /// <summary>Less.</summary>
        Less,
        /// <summary>Less or equal.</summary>
        LessOrEqual,
        /// <summary>Greater.</summary>
        Greater,
        /// <summary>Greater or equal.</summary>
        GreaterOrEqual
    }

    /// <summary>
    /// A rule an editor's value must meet.
    /// </summary>
    public abstract class ValidationRule
    {
        /// <summary>
        /// The error shown when the rule fails.
        /// </summary>
        public string ErrorText { get; set; }

        /// <summary>
        /// How serious a failure is.
        /// </summary>
        public ErrorType ErrorType { get; set; } = ErrorType.Default;

        /// <summary>
        /// Tells whether the control's value meets the rule.
        /// </summary>
        public abstract bool Validate(Control control, object value);
    }

    /// <summary>
    /// A rule that compares a value with another control's value.
    /// </summary>
    public class CompareAgainstControlValidationRule : ValidationRule
    {
        /// <summary>
        /// Creates a rule to be set up through its properties.
        /// </summary>
        public CompareAgainstControlValidationRule()
        {
        }

        /// <summary>
        /// Creates a rule comparing with the given control.
        /// </summary>
        public CompareAgainstControlValidationRule(string name, Control control, CompareControlOperator compareControlOperator)
        {
            Name = name;
            Control = control;
            CompareControlOperator = compareControlOperator;
        }

        /// <summary>
        /// The rule's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The control whose value the value is compared with.
        /// </summary>
        public Control Control { get; set; }

        /// <summary>
        /// How the value is compared: "value operator other value".
        /// </summary>
        public CompareControlOperator CompareControlOperator { get; set; }

        /// <summary>
        /// Compares the value with the other control's value (its EditValue, or else its Text);
        /// when either is missing or they cannot be compared, the rule holds.
        /// </summary>
        public override bool Validate(Control control, object value)
        {
            object other = Control is BaseEdit edit ? edit.EditValue : Control?.Text;
            int? comparison = Compare(value, other);
            if (comparison == null)
            {
                return true;
            }
            switch (CompareControlOperator)
            {
                case CompareControlOperator.Equals:
                    return comparison == 0;
                case CompareControlOperator.NotEquals:
                    return comparison != 0;
                case CompareControlOperator.Less:
                    return comparison < 0;
                case CompareControlOperator.LessOrEqual:
                    return comparison <= 0;
                case CompareControlOperator.Greater:
                    return comparison > 0;
                default:
                    return comparison >= 0;
            }
        }

        private static int? Compare(object value, object other)
        {
            if (value == null || other == null || value is string s1 && s1.Length == 0 || other is string s2 && s2.Length == 0)
            {
                return null;
            }
            if (value.GetType() == other.GetType() && value is IComparable comparable)
            {
                return comparable.CompareTo(other);
            }
            try
            {
                if (value is DateTime || other is DateTime)
                {
                    return Convert.ToDateTime(value).CompareTo(Convert.ToDateTime(other));
                }
                return Convert.ToDecimal(value).CompareTo(Convert.ToDecimal(other));
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
            {
                return null;
            }
        }
    }
}
