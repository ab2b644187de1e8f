/*
 * Describes one grid column of a float payout table. It is a linked range; when it is a players
 * range, it gets a fresh GUID string as its Name, and item rows use that Name as the key for their
 * percent in this column. InvalidPercentsSum is set from outside, and ValidateProperty turns it
 * into a validation error on that property.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.View;

public class FloatPayoutStructureColumnViewModel : LinkedRangeItemViewModel
{
    private bool invalidPercentsSum;
    private int visibleIndex;

    public FloatPayoutStructureColumnViewModel(bool isPlayersRange = true)
    {
        // A column built with isPlayersRange false keeps a null Name, so it cannot key any row's
        // percent values.
        if (isPlayersRange)
        {
            Name = System.Guid.NewGuid().ToString();
        }
        IsPlayersRange = isPlayersRange;
    }

    public string Name { get; }

    public int VisibleIndex
    {
        get => visibleIndex;
        set => SetPropertyValue(ref visibleIndex, value);
    }

    public bool IsPlayersRange { get; }

    public bool InvalidPercentsSum
    {
        get => invalidPercentsSum;
        set => SetPropertyValue(ref invalidPercentsSum, value);
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        IEnumerable<ValidationError> baseErrors = base.ValidateProperty(propertyName);
        // Base errors are passed through first, so the percent-sum error is added to them rather
        // than replacing them.
        foreach (ValidationError error in baseErrors)
        {
            yield return error;
        }

        if (propertyName == nameof(InvalidPercentsSum) && InvalidPercentsSum)
        {
            yield return new ValidationError("The sum of prizes must be equal to 100%", false);
        }
    }
}
