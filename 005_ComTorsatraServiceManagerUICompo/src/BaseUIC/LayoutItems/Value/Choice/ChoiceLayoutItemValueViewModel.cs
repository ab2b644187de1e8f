using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.WPF.CheckedListBox;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice
{
    /// <summary>
    /// Editor of a choice: its offered items to tick in a checked list. The field keeps the choice's
    /// own object, which takes the ticked items once they differ from those it was loaded with or last
    /// gave it (so that another field of the same object keeps its choice); a field left unset (null)
    /// offers nothing.
    /// </summary>
    public class ChoiceLayoutItemValueViewModel : LayoutItemValueViewModel<IChoiceValue>
    {
        private static readonly object[] None = new object[0];

        private IChoiceValue choice;
        private IReadOnlyList<object> givenItems = None;

        public ChoiceLayoutItemValueViewModel()
        {
            Items.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Items.SelectedItems))
                {
                    RaiseValueChangedEvent(Ticked(), givenItems);
                }
            };
        }

        public SelectedItemsViewModel<object> Items { get; } = new SelectedItemsViewModel<object>();

        public override IChoiceValue GetValue()
        {
            var ticked = Ticked();
            if (!CollectionUtils.AreIdentical(ticked, givenItems))
            {
                choice?.Choose(ticked);
                givenItems = ticked.ToList();
            }

            return choice;
        }

        public override void SetValue(IChoiceValue value)
        {
            choice = value;
            givenItems = value?.Chosen.ToList() ?? (IReadOnlyList<object>)None;
            Items.Init(value?.Offered ?? new Dictionary<object, string>());
            Items.SelectedItems = givenItems.ToList();
        }

        private IReadOnlyList<object> Ticked()
        {
            return Items.SelectedItems ?? None;
        }
    }
}
