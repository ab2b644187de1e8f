namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Text
{
    /// <summary>
    /// Editor of a value typed as text: its Value is the text. The field keeps the value's own
    /// object, which takes the text.
    /// </summary>
    public class TextLayoutItemValueViewModel : SimpleValueLayoutItemValueViewModel<object>
    {
        private ITextValue textValue;

        public override object GetValue()
        {
            if (textValue != null)
            {
                textValue.Text = (string)Value;
            }

            return textValue;
        }

        public override void SetValue(object value)
        {
            textValue = (ITextValue)value;
            base.SetValue(textValue?.Text);
        }
    }
}
