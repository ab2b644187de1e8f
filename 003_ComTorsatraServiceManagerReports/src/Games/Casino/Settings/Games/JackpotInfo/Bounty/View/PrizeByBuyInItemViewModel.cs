/*
 * One row of the buy-in prize table: a multiplier plus the probability handled by the base row.
 * Validation rejects a zero multiplier and then adds the base checks.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

class PrizeByBuyInItemViewModel : ProbabilityItemViewModel
{
    private decimal multiplier;

    /// <summary>
    /// Blank row built from a default prize, as used when the table adds a row.
    /// </summary>
    public PrizeByBuyInItemViewModel() : this(new BountyJackpotPrizeByBuyIn())
    {
    }

    public PrizeByBuyInItemViewModel(BountyJackpotPrizeByBuyIn prize) : base(prize.Probability)
    {
        Multiplier = prize.Multiplier;
    }

    public decimal Multiplier
    {
        get => multiplier;
        set => SetPropertyValue(ref multiplier, value);
    }

    #region validation
    
    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        // Only zero is rejected here; a negative multiplier passes this check.
        if (propertyName == nameof(Multiplier) && Multiplier == 0)
        {
            yield return new ValidationError("The value must be greater than 0", false);
        }

        foreach (var error in base.ValidateProperty(propertyName))
        {
            yield return error;
        }
    }

    #endregion
}
