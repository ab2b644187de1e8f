/*
 * Keeps a non-null code so that equality and hashing follow the same ordinal, case-blind rule and
 * codes work as keys in sets and dictionaries.
 */
using System;

namespace Com.Torsatra.ServiceManager.Reports.Common.Currencies
{
    /// <summary>
    /// A currency by its code (such as "EUR"); two codes are equal whatever their case.
    /// </summary>
    [Serializable]
    public sealed class CurrencyCode : IEquatable<CurrencyCode>
    {
        public CurrencyCode(string code)
        {
            // A null code throws here, so Equals and GetHashCode never meet a null Code.
            Code = code ?? throw new ArgumentNullException(nameof(code));
        }

        public string Code { get; }

        public bool Equals(CurrencyCode other)
        {
            return other != null && string.Equals(Code, other.Code, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CurrencyCode);
        }

        public override int GetHashCode()
        {
            // Same comparer as Equals, so "eur" and "EUR" hash alike.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Code);
        }

        public override string ToString()
        {
            return Code;
        }
    }
}
