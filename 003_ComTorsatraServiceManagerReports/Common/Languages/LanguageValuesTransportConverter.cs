using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.Languages
{
    /// <summary>
    /// Texts in several languages (such as the names of a table group) to and from their transport.
    /// </summary>
    public static class LanguageValuesTransportConverter
    {
        /// <summary>
        /// The text in the server's default language; the first text when there is none in it, null
        /// for no texts.
        /// </summary>
        public static string GetLocalizedString(this TLanguageValue[] values, IServer server)
        {
            if (values == null || values.Length == 0)
            {
                return null;
            }

            var defaultLanguageCode = SessionDataCache.Instance[server].Options.DefaultLanguageCode;
            var value = values.FirstOrDefault(item => Equals(item.language.Create(), defaultLanguageCode)) ?? values[0];
            return value.value;
        }

        /// <summary>
        /// The transport of the texts by language; empty texts are left out.
        /// </summary>
        public static TLanguageValue[] PrepareLocalizedStrings(this IDictionary<LanguageCode, string> values)
        {
            return values.Where(pair => !string.IsNullOrEmpty(pair.Value))
                         .Select(pair => new TLanguageValue { language = pair.Key.ConvertToTransport(), value = pair.Value })
                         .ToArray();
        }
    }
}
