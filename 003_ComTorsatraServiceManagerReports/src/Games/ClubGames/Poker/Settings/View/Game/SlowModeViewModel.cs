/*
 * Tracks whether a table's timeout settings allow the 'Slow' game speed mode, and reports a
 * validation error when slow mode is chosen without them. Both SetTimeoutSettings and a change to
 * IsBoostMode recompute HasTimeouts and then revalidate IsSlowMode, so the error follows both
 * inputs.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game;

internal class SlowModeViewModel : BaseValidateViewModel
{
    private bool hasTimeouts;
    private bool isBoostMode;
    private bool isSlowMode;
    private decimal? delayAfterBettingRound;
    private decimal? delayBetweenHands;
    private decimal? showWinnerCombination;

    public bool HasTimeouts { get => hasTimeouts; set => SetPropertyValue(ref hasTimeouts, value); }

    public bool IsBoostMode
    {
        get => isBoostMode;
        set
        {
            if (SetPropertyValue(ref isBoostMode, value))
                OnIsBoostModeChanged();
        }
    }

    public decimal? DelayBetweenHands { get => delayBetweenHands; set => SetPropertyValue(ref delayBetweenHands, value); }

    public decimal? DelayAfterBettingRound { get => delayAfterBettingRound; set => SetPropertyValue(ref delayAfterBettingRound, value); }

    public decimal? ShowWinnerCombination { get => showWinnerCombination; set => SetPropertyValue(ref showWinnerCombination, value); }

    public bool IsSlowMode { get => isSlowMode; set => SetPropertyValue(ref isSlowMode, value); }

    public void SetTimeoutSettings(TimeoutModeSettings timeoutSettings)
    {
        DelayBetweenHands = timeoutSettings.DelayBetweenHands;
        DelayAfterBettingRound = timeoutSettings.DelayAfterBettingRound;
        ShowWinnerCombination = timeoutSettings.ShowWinnerCombination;
        // All three values are assigned before the check, so HasTimeouts is computed from a
        // complete set.
        CheckTimeouts();
    }

    private void OnIsBoostModeChanged()
    {
        CheckTimeouts();
    }

    /// <summary>
    /// Example: with IsBoostMode true and only DelayBetweenHands set, HasTimeouts is false; with
    /// IsBoostMode false, the same values give true.
    /// </summary>
    private void CheckTimeouts()
    {
        //in boost mode do not check field DelayBetweenHands
        HasTimeouts = (!IsBoostMode && DelayBetweenHands.HasValue) ||
                      DelayAfterBettingRound.HasValue ||
                      ShowWinnerCombination.HasValue;
        Validate(nameof(IsSlowMode));
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        // The error is raised only for IsSlowMode, and only when slow mode is on and HasTimeouts
        // is false; other properties yield nothing.
        if (propertyName == nameof(IsSlowMode) && IsSlowMode && HasTimeouts == false)
            yield return new ValidationError("'Slow' game speed mode is not available");
    }
}
