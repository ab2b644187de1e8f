using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Text;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice
{
    /// <summary>
    /// Editor of a choice that takes a text too, such as the kinds of initiator and a login mask: its
    /// items to tick and its text. The field keeps the value's own object; a field left unset (null)
    /// is offered a new one of its type made for the field's attributes, kept once an item is chosen.
    /// </summary>
    public class ChoiceTextLayoutItemValueViewModel : LayoutItemValueViewModel<object>
    {
        private readonly DescWrapper propDesc;
        private object value;
        private bool isNew;
        private bool choiceChanged;
        private bool textChanged;

        public ChoiceTextLayoutItemValueViewModel(DescWrapper propDesc)
        {
            this.propDesc = propDesc;
            Choice.ValueChanged += (sender, changed) =>
            {
                choiceChanged = changed;
                RaiseValueChangedEvent(!choiceChanged && !textChanged);
            };
            Text.ValueChanged += (sender, changed) =>
            {
                textChanged = changed;
                RaiseValueChangedEvent(!choiceChanged && !textChanged);
            };
        }

        public ChoiceLayoutItemValueViewModel Choice { get; } = new ChoiceLayoutItemValueViewModel();

        public TextLayoutItemValueViewModel Text { get; } = new TextLayoutItemValueViewModel();

        /// <summary>
        /// The text goes in first, then the ticked items, so that the items chosen are those ticked.
        /// </summary>
        public override object GetValue()
        {
            Text.GetValue();
            return Choice.GetValue().Chosen.Count == 0 && isNew ? null : value;
        }

        public override void SetValue(object value)
        {
            isNew = value == null;
            this.value = value ?? Activator.CreateInstance(propDesc.PropertyType, propDesc.PropDesc.Attributes);
            Text.SetValue(this.value);
            Choice.SetValue((IChoiceValue)this.value);
        }
    }
}
