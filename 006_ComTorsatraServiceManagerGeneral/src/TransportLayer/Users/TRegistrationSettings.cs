using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// How a field of the player's profile is shown on the registration and the profile form.
    /// </summary>
    [Serializable]
    public class TRegistrationField : TBaseTransportObject
    {
        public string name;

        public TGuid registrationStatus;

        public TGuid profileStatus;
    }

    /// <summary>
    /// A text in one language; an SMS text may name a template of the SMS service instead.
    /// </summary>
    [Serializable]
    public class TLocalizedText : TBaseTransportObject
    {
        public string languageCode;

        public string text;

        public string templateId;
    }

    /// <summary>
    /// The players' registration settings: the profile fields, the verifications of email, phone,
    /// SSN and address with their messages, the password rules and the random avatars' packs.
    /// </summary>
    [Serializable]
    public class TRegistrationSettings : TIdentifiableTransportObject
    {
        public string faces;

        public TRegistrationField[] fields;

        public bool emailConfirmation;

        public bool emailActivation;

        public bool phoneVerification;

        public bool ssnVerification;

        public bool addressVerification;

        public TGuid passwordStrengthThreshold;

        public int minPasswdLength;

        public TGuid[] avatarsPacks;

        public TLocalizedText[] smsMessagesForNewPlayers;

        public TLocalizedText[] smsMessagesForExistingPlayers;

        public TLocalizedText[] ssnPromptMessages;

        public TLocalizedText[] addressPromptMessages;
    }

    /// <summary>
    /// The ids of the ways a profile field is shown on a form.
    /// </summary>
    [Serializable]
    public class TRegistrationFieldStatusIds : TBaseTransportObject
    {
        public TGuid required;

        public TGuid optional;

        public TGuid notEditable;

        public TGuid hidden;
    }
}
