/*
 * One row of the percent prize table: a prize percentage plus the probability handled by the base
 * row, with its own range check followed by the base checks.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

class PrizeByPercentItemViewModel : ProbabilityItemViewModel
{
    private decimal prize;

    public PrizeByPercentItemViewModel() : this(new BountyJackpotPrize())
    {
    }

    public PrizeByPercentItemViewModel(BountyJackpotPrize prize) : base(prize.Probability)
    {
        // Assigns the field directly, bypassing the Prize setter and so SetPropertyValue during
        // construction.
        this.prize = prize.PrizePercent;
    }

    public decimal Prize
    {
        get => prize;
        set => SetPropertyValue(ref prize, value);
    }

    #region validation

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        if (propertyName == nameof(Prize))
        {
            // Together the two checks reject 0 and anything above 100; 100 passes, and negatives
            // pass this check.
            if (Prize == 0)
            {
                yield return new ValidationError("The value must be greater than 0", false);
            }

            if (Prize > 100)
            {
                yield return new ValidationError("The value must be less than or equal to 100", false);
            }
        }

        foreach (var error in base.ValidateProperty(propertyName))
        {
            yield return error;
        }
    }

    #endregion
}
