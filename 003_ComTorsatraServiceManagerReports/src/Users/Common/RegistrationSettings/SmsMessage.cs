using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings;

/// <summary>
/// The SMS a player gets in one language: its text, or a template of the SMS service.
/// </summary>
internal class SmsMessage {
    public SmsMessage(LanguageCode language, string text, string templateId) {
        Language = language;
        Text = text;
        TemplateId = templateId;
    }

    public LanguageCode Language { get; }

    public string Text { get; }

    public string TemplateId { get; }

    public TLocalizedText CreateTransport() {
        return new TLocalizedText { languageCode = Language.Code, text = Text, templateId = TemplateId };
    }
}
