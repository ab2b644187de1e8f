using System;

namespace Com.Torsatra.ServiceManager.Reports.Common.Languages
{
    /// <summary>
    /// A language by its code, such as "en"; codes compare without regard to case.
    /// </summary>
    [Serializable]
    public sealed class LanguageCode : IEquatable<LanguageCode>
    {
        public LanguageCode(string code)
        {
            Code = code ?? throw new ArgumentNullException(nameof(code));
        }

        public string Code { get; }

        public bool Equals(LanguageCode other)
        {
            return other != null && string.Equals(Code, other.Code, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LanguageCode);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Code);
        }

        public override string ToString()
        {
            return Code;
        }
    }

    /// <summary>
    /// A language the server's sites speak: its code and its name.
    /// </summary>
    public class Language
    {
        public Language(LanguageCode code, string name)
        {
            Code = code;
            Name = name;
        }

        public LanguageCode Code { get; }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
