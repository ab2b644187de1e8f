/*
 * Wraps each layout item created by the base behaviour in its own LayoutGroup with local label
 * alignment, removes element spacing, and drops labels that are blank.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Items;
using DevExpress.Xpf.LayoutControl;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Layout
{
    public class ReportLayoutItemsBehaviour : LayoutItemsBehaviour
    {
        protected override System.Windows.UIElement CreateLayoutItem(LayoutItemViewModel layoutItemViewModel)
        {
            var layoutItem = (LayoutItem)base.CreateLayoutItem(layoutItemViewModel);
            layoutItem.ElementSpace = 0;
            // A blank or whitespace caption is replaced with no label, and the item is shifted 4
            // pixels left to take up the space the label would have used.
            if(layoutItem.Label is string caption && string.IsNullOrWhiteSpace(caption))
            {
                layoutItem.Label = null;
                layoutItem.Margin = new System.Windows.Thickness(-4, 0, 0, 0);
            }


            // A one-item group with Local alignment lays out this item's label on its own rather
            // than together with its siblings.
            return new LayoutGroup
            {
                ItemLabelsAlignment = LayoutItemLabelsAlignment.Local,
                Children =
                {
                    layoutItem
                }
            };
        }
    }
}
