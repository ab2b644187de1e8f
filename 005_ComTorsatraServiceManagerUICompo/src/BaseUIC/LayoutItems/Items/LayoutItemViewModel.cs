/*
 * One property row in the layout, pairing a caption and description with the view model that holds
 * and edits the property's value.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items
{
    public class LayoutItemViewModel : BaseLayoutItemViewModel
    {
        /// <summary>
        /// Caption and description come from the descriptor's display name and description text.
        /// </summary>
        public LayoutItemViewModel(DescWrapper propDesc, ILayoutItemValueViewModel layoutItemValueViewModel) :
            this(layoutItemValueViewModel)
        {
            Caption = propDesc.DisplayName;
            Description = propDesc.DescriptionText;
        }

        /// <summary>
        /// Lets subclasses set Caption and Description themselves.
        /// </summary>
        protected LayoutItemViewModel(ILayoutItemValueViewModel layoutItemValueViewModel)
        {
            ValueViewModel = layoutItemValueViewModel;
        }

        public string Description { get; protected set; }

        public ILayoutItemValueViewModel ValueViewModel { get; }
    }
}
