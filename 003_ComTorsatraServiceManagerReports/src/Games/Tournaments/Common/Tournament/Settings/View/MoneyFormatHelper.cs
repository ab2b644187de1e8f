/*
 * Builds a .NET custom numeric format string from a mask and a currency format. The mask is split
 * on ';' into its sections, and the currency symbol and suffix are added to each section as
 * escaped literals. Each sign character is then moved to the front of its section. For example,
 * "-#,##0.00" with the symbol "$" placed before the amount gives "\$-#,##0.00", and moving the
 * sign turns it into "-\$#,##0.00".
 */
using System.Linq;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View
{
    internal static class MoneyFormatHelper
    {
        public static string GetMoneyFormatString(string mask, IMoneyFormat moneyFormat)
        {
            // RemoveEmptyEntries drops empty sections, so "0;;0" becomes "0;0" and the section
            // count changes.
            var formats = mask.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(section => GetFormatSection(section, moneyFormat));
            return string.Join(";", formats);
        }

        private static string GetFormatSection(string mask, IMoneyFormat moneyFormat)
        {
            string currencyMask;
            if (!String.IsNullOrEmpty(moneyFormat.Symbol))
            {
                var escapedCurrency = Escape(moneyFormat.Symbol);
                if (moneyFormat.SymbolPrecedesAmount)
                {
                    currencyMask = moneyFormat.SpaceRequired ? escapedCurrency + " " + mask : escapedCurrency + mask;
                }
                else
                {
                    currencyMask = moneyFormat.SpaceRequired ? mask + " " + escapedCurrency : mask + escapedCurrency;
                }
            }
            else
            {
                currencyMask = mask;
            }

            // The suffix is always added after the amount, whichever side the symbol is on.
            if (!string.IsNullOrEmpty(moneyFormat.Suffix))
            {
                currencyMask += Escape(moneyFormat.Suffix);
            }

            // '+' is moved first and '-' second, so a section containing both signs ends up with
            // '-' first.
            return MoveSign(MoveSign(currencyMask, '+'), '-');
        }

        private static string Escape(this string text)
        {
            // Puts a backslash before every character so the format string treats each one as a
            // literal, e.g. "kr" becomes "\k\r".
            return new string(text.ToCharArray().SelectMany(ch => new[] { '\\', ch }).ToArray());
        }

        private static string MoveSign(this string text, char sign)
        {
            if (!text.Contains(sign))
            {
                return text;
            }

            var index = text.IndexOf(sign);
            // Only the first occurrence of the sign is moved.
            return text.Remove(index, 1).Insert(0, sign.ToString());
        }
    }
}
