/*
 * One editable row of the prize pool split: a seat range plus first, second and third place
 * percentages, with a running Total. Changing any percentage recomputes Total through its property
 * setter. That fires change notification and validation for Total as well as for the edited field.
 * ValidateProperty reports, as non-blocking errors, the same rules that RangedDistribution
 * enforces by throwing, so the user sees them before a save fails.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.View;

public class DistributionViewModel : LinkedRangeItemViewModel
{
    private decimal first;
    private decimal second;
    private decimal third;
    private decimal total;

    /// <summary>
    /// Used by PrizePoolDistributionViewModel.CreateItem for rows the user adds.
    /// </summary>
    public DistributionViewModel()
    {
    }

    public DistributionViewModel(RangedDistribution distribution)
    {
        SeatsRange range = distribution.Seats;
        Range = new LinkedRange(range.From, range.To);
        First = distribution.First;
        Second = distribution.Second;
        Third = distribution.Third;
    }

    public decimal First
    {
        get => first;
        set
        {
            // Total is recalculated only when the stored value actually changes.
            if (SetPropertyValue(ref first, value))
            {
                UpdateTotal();
            }
        }
    }

    public decimal Second
    {
        get => second;
        set
        {
            if (SetPropertyValue(ref second, value))
            {
                UpdateTotal();
            }
        }
    }

    public decimal Third
    {
        get => third;
        set
        {
            if (SetPropertyValue(ref third, value))
            {
                UpdateTotal();
            }
        }
    }

    public decimal Total
    {
        get => total;
        // Normally set by UpdateTotal, not typed by the user. Routing it through SetPropertyValue
        // makes the Total rule in ValidateProperty run.
        set => SetPropertyValue(ref total, value);
    }

    public RangedDistribution GetDistribution()
    {
        // Only the lower seat bound is kept, truncated to int. PrizePoolDistribution rebuilds the
        // upper bound from the next row.
        return new RangedDistribution((int)Range.From, First, Second, Third);
    }

    private void UpdateTotal()
    {
        Total = First + Second + Third;
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        // Base errors come first, followed by the row-specific rules.
        var errors = base.ValidateProperty(propertyName);
        foreach (var error in errors)
        {
            yield return error;
        }
        // Checked only when Third itself changes. Changing the range to 2 seats afterwards does
        // not re-raise this error through this path.
        if (propertyName == nameof(Third) && Range.From == 2m && Third > 0)
        {
            yield return new ValidationError("There is no third place for two seats. Value must be equal to 0", false);
        }

        if (propertyName == nameof(Total) && Total != 100m)
        {
            yield return new ValidationError("Total must be equal to 100%", false);
        }
    }
}
