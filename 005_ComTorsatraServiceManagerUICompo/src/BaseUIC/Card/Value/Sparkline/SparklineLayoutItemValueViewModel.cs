/*
 * Editable card value holding a double array for sparkline display.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.Sparkline
{
    public class SparklineLayoutItemValueViewModel : SimpleValueLayoutItemValueViewModel<double[]>
    {
    }
}
