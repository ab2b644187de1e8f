using System.Collections.Generic;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;

/// <summary>
/// Edits an SMS message in each language; with the SMS template feature a language's SMS may
/// name a template of the SMS service. Save raises Saved; the caller takes Messages then.
/// </summary>
internal class EditSmsMessageViewModel : AsyncSaveViewModel {
    public EditSmsMessageViewModel(IEnumerable<Language> languages, LanguageCode defaultLanguage, IEnumerable<SmsMessage> messages, bool smsTemplateIdFeatureEnabled) {
        Messages = new LocalizedMessagesViewModel(languages, defaultLanguage, messages);
        SmsTemplateIdFeatureEnabled = smsTemplateIdFeatureEnabled;
    }

    public string Title { get; set; }

    public LocalizedMessagesViewModel Messages { get; }

    public bool SmsTemplateIdFeatureEnabled { get; }

    protected override Task Save() {
        OnSave(true);
        return Task.CompletedTask;
    }
}
