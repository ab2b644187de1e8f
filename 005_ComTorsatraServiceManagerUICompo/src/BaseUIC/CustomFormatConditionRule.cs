/*
 * Data-bar formatting rule whose bar length and colour both come from a progress formatter. Each
 * cell value is formatted into a ProgressValue. Its Progress becomes the numeric value drawn
 * against a fixed maximum of 100, and its Color becomes the bar's back colour. Negative bars and
 * bar borders are turned off.
 */
using System.Drawing;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;
using Com.Torsatra.ServiceManager.BaseUI.Property;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC
{
    public class CustomFormatConditionRule : FormatConditionRuleDataBar
    {
        private readonly IValuePropertyFormatter<ProgressValue> progressValueFormatter;

        public CustomFormatConditionRule(IValuePropertyFormatter<ProgressValue> progressValueFormatter)
        {
            this.progressValueFormatter = progressValueFormatter ?? throw new System.ArgumentNullException(nameof(progressValueFormatter));

            AllowNegativeAxis = false;
            Maximum = 100;
            MinimumType = FormatConditionValueType.Number;
            MaximumType = FormatConditionValueType.Number;
            Appearance.BorderColor = Color.Transparent;
        }

        /// <summary>
        /// Formatting goes through PropertyDescriptorExtensions.Format, so a null cell value uses
        /// FormatNull and a blank string result becomes null. BackColor belongs to the rule's
        /// shared Appearance and is set just before the value it belongs to is returned.
        /// </summary>
        protected override decimal? ConvertToNumeric(object value)
        {
            var progressValue = PropertyDescriptorExtensions.Format(progressValueFormatter, FormattedObjectUtils.GetValue(value), null);
            if (progressValue == null)
            {
                return null;
            }
            
            Appearance.BackColor = progressValue.Color;
            
            return progressValue.Progress;
        }
    }
}
