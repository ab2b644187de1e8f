using System.Linq;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Text
{
    /// <summary>
    /// Editor of a list of texts, such as attributes or tags: its Value is the texts separated by
    /// commas; an emptied one is none.
    /// </summary>
    public class TextListLayoutItemValueViewModel : SimpleValueLayoutItemValueViewModel<object>
    {
        public override object GetValue()
        {
            var texts = StringUtils.SplitAndTrim((string)Value ?? string.Empty, ',').Where(text => text.Length > 0).ToArray();
            return texts.Length == 0 ? null : texts;
        }

        public override void SetValue(object value)
        {
            base.SetValue(((string[])value)?.GetCommaSeparatedString());
        }
    }
}
