using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Find;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings;

/// <summary>
/// The registration settings of a server with what their window needs: the server's features,
/// options, languages and avatar packs. Load fetches the settings and raises OnLoad; Save stores
/// them and raises OnSave; both tell whether the server answered.
/// </summary>
internal class RegistrationSettingsBean {
    public const string PASSWORD_STRENGTH_DICTIONARY = "DYID_PASSWORD_STRENGTH";

    private readonly IServer server;

    public RegistrationSettingsBean(IServer server) {
        this.server = server;
        var context = new SessionContext(server);
        EmailNotificationFeatureEnabled = FeatureManager.Instance.HasFeature(new Feature(FeatureKeys.EMAIL_NOTIFICATION), server);
        SmsNotificationFeatureEnabled = FeatureManager.Instance.HasFeature(new Feature(FeatureKeys.SMS_NOTIFICATION), server);
        SmsTemplateIdFeatureEnabled = FeatureManager.Instance.HasFeature(new Feature(FeatureKeys.SMS_TEMPLATE_ID), server);
        SsnFeatureEnabled = FeatureManager.Instance.HasFeature(new Feature(FeatureKeys.SSN), server);
        AvatarFeatureEnabled = FeatureManager.Instance.HasFeature(new Feature(FeatureKeys.AVATARS), server);
        WebDocPageUrl = context.WebDocPageUrl;
        Options = context.SessionData.Options;
        Constants = context.Constants;
        Languages = context.SessionData.Languages;
        PasswordStrengthThreshold = context.Dictionaries.GetDictionary(PASSWORD_STRENGTH_DICTIONARY);
    }

    public event Action<bool> OnLoad;

    public event Action<bool> OnSave;

    /// <summary>
    /// Opens the email template with the id in its editor; set by whoever opens the window.
    /// </summary>
    public Action<BLBaseGUID> TemplateEditor { get; set; }

    public bool EmailNotificationFeatureEnabled { get; }

    public bool SmsNotificationFeatureEnabled { get; }

    public bool SmsTemplateIdFeatureEnabled { get; }

    public bool SsnFeatureEnabled { get; }

    public bool AvatarFeatureEnabled { get; }

    public WebDocPageUrl WebDocPageUrl { get; }

    public BLServerOptions Options { get; }

    public BLConstants Constants { get; }

    public IReadOnlyList<Language> Languages { get; }

    public IReadOnlyDictionary<BLBaseGUID, string> PasswordStrengthThreshold { get; }

    /// <summary>
    /// The server's avatar packs by id; empty until loaded.
    /// </summary>
    public IReadOnlyDictionary<BLBaseGUID, AvatarsPackItem> AvatarPacks { get; private set; } = new Dictionary<BLBaseGUID, AvatarsPackItem>();

    /// <summary>
    /// The settings; null until loaded.
    /// </summary>
    public BLEditRegistrationSettings RegistrationSettings { get; private set; }

    public void EditTemplate(BLBaseGUID templateId) {
        TemplateEditor?.Invoke(templateId);
    }

    /// <summary>
    /// Loads the avatar packs and the settings, then raises OnLoad.
    /// </summary>
    public async Task Load() {
        var packs = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_REPORT, server, new object[] { new TAvatarsPacksFilter() });
        var settings = packs.IsLoaded ? await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_REGISTRATION_SETTINGS, server, new object[0]) : packs;
        if (settings.IsLoaded) {
            AvatarPacks = packs.Objects.Cast<TAvatarsPack>().Select(pack => new AvatarsPackItem(pack, server)).ToDictionary(pack => pack.Id);
            RegistrationSettings = new BLEditRegistrationSettings(settings.Objects.Cast<TRegistrationSettings>().Single(), AvatarPacks);
        }

        OnLoad?.Invoke(settings.IsLoaded);
    }

    /// <summary>
    /// Stores the settings, then raises OnSave.
    /// </summary>
    public async void Save() {
        var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_REGISTRATION_SETTINGS, server, new object[] { RegistrationSettings.CreateTransport() });
        if (!result.IsLoaded && result.LogicErrors.Count > 0) {
            MessageHelper.ShowErrorMessage(string.Join("\n", result.LogicErrors.Select(error => error.Code)));
        }

        OnSave?.Invoke(result.IsLoaded);
    }
}
