using System;
using System.Linq;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    public class UrlValidator
    {
        private static readonly string[] UriSchemas = { "http://", "https://", "/" };

        /// <summary>
        /// url must not be null, since Length is read first.
        /// </summary>
        public bool Validate(string url)
        {
            int sourceUrlLength = url.Length;

            return UriSchemas.Any(item => url.StartsWith(item, true, System.Globalization.CultureInfo.CurrentCulture) && sourceUrlLength != item.Length);
        }
    }
}
