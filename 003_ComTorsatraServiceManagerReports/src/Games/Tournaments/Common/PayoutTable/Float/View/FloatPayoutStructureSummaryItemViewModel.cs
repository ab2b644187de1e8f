/*
 * Holds a validatable summary entry whose only data is a read-only name fixed at construction.
 */
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.View;

public class FloatPayoutStructureSummaryItemViewModel : BaseValidateViewModel
{
    public FloatPayoutStructureSummaryItemViewModel(string name)
    {
        Name = name;
    }

    public string Name { get; }   
}
