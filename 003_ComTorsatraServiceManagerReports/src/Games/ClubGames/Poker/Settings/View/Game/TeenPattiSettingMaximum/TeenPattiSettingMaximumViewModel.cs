/*
 * Editable Teen Patti maximums for blind rounds, chaal and pot. SetSettings fills the fields from
 * a TeenPattiGameParams, GetSettings builds a new one from them, and validation limits the chaal
 * and pot values. The documentation command opens the Teen Patti game type page with the
 * WebDocPageUrl given to the constructor or to Load; whichever was set last takes effect.
 */
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game.TeenPattiSettingMaximum;

internal class TeenPattiSettingMaximumViewModel : BaseValidateViewModel
{
    private int maxBlind;
    private decimal maxChaal;
    private decimal maxPot;
    private WebDocPageUrl? webDocPageUrl;

    public TeenPattiSettingMaximumViewModel()
    {
        OpenDocLinkCommand = new DelegateCommand(OpenDocLink);
    }

    public TeenPattiSettingMaximumViewModel(WebDocPageUrl? webDocPageUrl) : this()
    {
        this.webDocPageUrl = webDocPageUrl;
    }

    public ICommand OpenDocLinkCommand { get; set; }

    public int MaxBlind { get => maxBlind; set => SetPropertyValue(ref maxBlind, value); }

    public decimal MaxChaal { get => maxChaal; set => SetPropertyValue(ref maxChaal, value); }

    public decimal MaxPot { get => maxPot; set => SetPropertyValue(ref maxPot, value); }

    private void OpenDocLink()
    {
        WebDocPages.DOCS_URL_TEENPATTI_GAME_TYPE.Open(webDocPageUrl);
    }

    public void SetDefault()
    {
        // Only MaxBlind has a default; MaxChaal and MaxPot keep their current values.
        MaxBlind = 4;
    }

    public void Load(WebDocPageUrl? webDocPageUrl)
    {
        this.webDocPageUrl = webDocPageUrl;
    }

    public void SetSettings(TeenPattiGameParams? teenPattiGameParams)
    {
        // A null argument leaves the current field values untouched.
        if (teenPattiGameParams is null)
            return;
        MaxBlind = teenPattiGameParams.MaxBlindRounds;
        MaxChaal = teenPattiGameParams.MaxChaalRate;
        MaxPot = teenPattiGameParams.MaxPotRate;
    }

    public TeenPattiGameParams GetSettings()
    {
        return new TeenPattiGameParams
        {
            MaxBlindRounds = MaxBlind,
            MaxPotRate = MaxPot,
            MaxChaalRate = MaxChaal
        };
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        switch (propertyName)
        {
            case nameof(MaxChaal):
                // The values are ratios to the boot amount: 0 is allowed, 1.5 gives the error, and
                // 2 or more passes.
                if (MaxChaal is > 0 and < 2)
                    yield return new ValidationError("Max chaal must be equal to zero or greater than or equal 2x boot amount.");
                break;
            case nameof(MaxPot):
                // The same rule with a floor of 20: 10 is rejected, while 0 or 20 is accepted.
                if (MaxPot is > 0 and < 20)
                    yield return new ValidationError("Max pot must be equal to zero or greater than or equal 20x boot amount.");
                break;
        }
    }
}
