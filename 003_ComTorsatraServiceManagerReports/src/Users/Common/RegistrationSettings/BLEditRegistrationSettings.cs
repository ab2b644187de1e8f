/*
 * Reads the registration settings from their transport into editable properties and writes them
 * back with CreateTransport. Missing arrays from the server become empty collections. Avatar packs
 * are resolved against the packs dictionary given to the constructor. The per-language prompts
 * become dictionaries keyed by language code. The id and Faces are read once and written back
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Find;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings;

/// <summary>
/// The players' registration settings as their window edits them: the profile fields, the
/// verifications with their messages, the password rules and the packs random avatars come from.
/// </summary>
internal class BLEditRegistrationSettings : ITransportable<TRegistrationSettings> {
    /// <summary>
    /// Read from the transport and only written back, since nothing can set it afterwards.
    /// </summary>
    private readonly BLBaseGUID id;

    /// <summary>
    /// packs: the server's avatar packs by id, which the settings' packs are taken from.
    /// </summary>
    public BLEditRegistrationSettings(TRegistrationSettings transport, IReadOnlyDictionary<BLBaseGUID, AvatarsPackItem> packs) {
        id = transport.guid.GetBaseGUID();
        Faces = transport.faces;
        // Fields are keyed by name, so two fields with the same name make ToDictionary throw.
        RegistrationFields = (transport.fields ?? new TRegistrationField[0])
            .Select(field => new RegistrationSettingsField(field))
            .ToDictionary(field => field.Name);
        EmailConfirmation = transport.emailConfirmation;
        EmailActivation = transport.emailActivation;
        PhoneVerification = transport.phoneVerification;
        SsnVerification = transport.ssnVerification;
        AddressVerification = transport.addressVerification;
        PasswordStrengthThreshold = transport.passwordStrengthThreshold.GetBaseGUID();
        MinPasswdLength = transport.minPasswdLength;
        // Pack ids the dictionary lacks are dropped: with saved ids A, B and C, and only A and C
        // known, the list holds A and C in that order.
        AvatarsPacks = (transport.avatarsPacks ?? new TGuid[0])
            .Select(pack => pack.GetBaseGUID())
            .Where(packs.ContainsKey)
            .Select(pack => packs[pack])
            .ToList();
        // Null message arrays become empty ones, so these properties start non-null.
        SmsMessagesForNewPlayers = CreateSmsMessages(transport.smsMessagesForNewPlayers);
        SmsMessagesForExistingPlayers = CreateSmsMessages(transport.smsMessagesForExistingPlayers);
        // Two prompts with the same language code make ToDictionary throw.
        SsnPromptMessages = CreateContent(transport.ssnPromptMessages);
        AddressPromptMessages = CreateContent(transport.addressPromptMessages);
    }

    /// <summary>
    /// The faces (sites) the settings are of.
    /// </summary>
    public string Faces { get; }

    public IReadOnlyDictionary<string, RegistrationSettingsField> RegistrationFields { get; }

    public bool EmailConfirmation { get; set; }

    public bool EmailActivation { get; set; }

    public bool PhoneVerification { get; set; }

    public bool SsnVerification { get; set; }

    public bool AddressVerification { get; set; }

    public BLBaseGUID PasswordStrengthThreshold { get; set; }

    public int MinPasswdLength { get; set; }

    /// <summary>
    /// The packs random avatars are given from; null or empty for no random avatars.
    /// </summary>
    public List<AvatarsPackItem> AvatarsPacks { get; set; }

    public SmsMessage[] SmsMessagesForNewPlayers { get; set; }

    public SmsMessage[] SmsMessagesForExistingPlayers { get; set; }

    public Dictionary<LanguageCode, string> SsnPromptMessages { get; set; }

    public Dictionary<LanguageCode, string> AddressPromptMessages { get; set; }

    public TRegistrationSettings CreateTransport() {
        // Null prompt dictionaries are written as empty arrays, and a null AvatarsPacks reaches
        // PrepareGUIDArray as null; the SMS arrays are read with no null check, so they must be
        // set.
        return new TRegistrationSettings {
            guid = id.PrepareGuid(),
            faces = Faces,
            fields = RegistrationFields.Values.Select(field => field.CreateTransport()).ToArray(),
            emailConfirmation = EmailConfirmation,
            emailActivation = EmailActivation,
            phoneVerification = PhoneVerification,
            ssnVerification = SsnVerification,
            addressVerification = AddressVerification,
            passwordStrengthThreshold = PasswordStrengthThreshold.PrepareGuid(),
            minPasswdLength = MinPasswdLength,
            avatarsPacks = TLConverter.PrepareGUIDArray(AvatarsPacks?.Select(pack => pack.Id)),
            smsMessagesForNewPlayers = SmsMessagesForNewPlayers.Select(message => message.CreateTransport()).ToArray(),
            smsMessagesForExistingPlayers = SmsMessagesForExistingPlayers.Select(message => message.CreateTransport()).ToArray(),
            ssnPromptMessages = ConvertToTransport(SsnPromptMessages),
            addressPromptMessages = ConvertToTransport(AddressPromptMessages)
        };
    }

    /// <summary>
    /// Each message keeps its text and template id, with its language code wrapped in a
    /// LanguageCode.
    /// </summary>
    private static SmsMessage[] CreateSmsMessages(TLocalizedText[] messages) {
        return (messages ?? new TLocalizedText[0])
            .Select(message => new SmsMessage(new LanguageCode(message.languageCode), message.text, message.templateId))
            .ToArray();
    }

    private static Dictionary<LanguageCode, string> CreateContent(TLocalizedText[] messages) {
        // A later message never overrides an earlier one, because a repeated language code throws.
        return (messages ?? new TLocalizedText[0]).ToDictionary(message => new LanguageCode(message.languageCode), message => message.text);
    }

    private static TLocalizedText[] ConvertToTransport(Dictionary<LanguageCode, string> content) {
        // A null dictionary writes an empty array, and entries come out in the dictionary's
        // enumeration order.
        return (content ?? new Dictionary<LanguageCode, string>())
            .Select(item => new TLocalizedText { languageCode = item.Key.Code, text = item.Value })
            .ToArray();
    }
}
