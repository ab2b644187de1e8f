using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;

/// <summary>
/// Edits a prompt message (the text that asks a player for his data) in each language. Save
/// raises Saved; the caller takes Messages then.
/// </summary>
internal class EditPromptMessageViewModel : AsyncSaveViewModel {
    public EditPromptMessageViewModel(IEnumerable<Language> languages, LanguageCode defaultLanguage, IReadOnlyDictionary<LanguageCode, string> messages) {
        Messages = new LocalizedMessagesViewModel(languages, defaultLanguage,
            (messages ?? new Dictionary<LanguageCode, string>()).Select(message => new SmsMessage(message.Key, message.Value, null)));
    }

    public string Title { get; set; }

    public LocalizedMessagesViewModel Messages { get; }

    protected override Task Save() {
        OnSave(true);
        return Task.CompletedTask;
    }
}
