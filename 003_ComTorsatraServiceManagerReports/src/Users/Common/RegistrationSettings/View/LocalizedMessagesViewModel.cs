using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;

/// <summary>
/// A message in each language of the server, the default language first: its text and, for an
/// SMS, the template of the SMS service it may be sent with instead.
/// </summary>
internal class LocalizedMessagesViewModel {
    public LocalizedMessagesViewModel(IEnumerable<Language> languages, LanguageCode defaultLanguage, IEnumerable<SmsMessage> messages) {
        var byLanguage = messages.ToDictionary(message => message.Language);
        Items = new ObservableCollection<LocalizedMessageViewModel>(languages
            .OrderBy(language => !Equals(language.Code, defaultLanguage))
            .Select(language => byLanguage.TryGetValue(language.Code, out var message)
                ? new LocalizedMessageViewModel(language, message.Text, message.TemplateId)
                : new LocalizedMessageViewModel(language, null, null)));
    }

    public ObservableCollection<LocalizedMessageViewModel> Items { get; }

    /// <summary>
    /// The SMS messages of the languages that have a text or a template.
    /// </summary>
    public SmsMessage[] GetMessages() {
        return Items.Where(item => item.IsSet)
            .Select(item => new SmsMessage(item.Language.Code, item.Text, string.IsNullOrWhiteSpace(item.TemplateId) ? null : item.TemplateId))
            .ToArray();
    }

    /// <summary>
    /// The texts of the languages that have one.
    /// </summary>
    public Dictionary<LanguageCode, string> GetContent() {
        return Items.Where(item => !string.IsNullOrWhiteSpace(item.Text)).ToDictionary(item => item.Language.Code, item => item.Text);
    }
}

/// <summary>
/// A message in one language.
/// </summary>
internal class LocalizedMessageViewModel : BaseViewModel {
    private string text;
    private string templateId;

    public LocalizedMessageViewModel(Language language, string text, string templateId) {
        Language = language;
        this.text = text;
        this.templateId = templateId;
    }

    public Language Language { get; }

    public string Text {
        get => text;
        set => SetPropertyValue(ref text, value);
    }

    public string TemplateId {
        get => templateId;
        set => SetPropertyValue(ref templateId, value);
    }

    public bool IsSet => !string.IsNullOrWhiteSpace(Text) || !string.IsNullOrWhiteSpace(TemplateId);
}
