using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.Languages
{
    /// <summary>
    /// Language codes to and from their transport.
    /// </summary>
    public static class LanguageCodeTransportConverter
    {
        /// <summary>
        /// The code of the transport; null for none.
        /// </summary>
        public static LanguageCode Create(this TLanguageCode transport)
        {
            return string.IsNullOrEmpty(transport?.code) ? null : new LanguageCode(transport.code);
        }

        /// <summary>
        /// The transport of the code; null for none.
        /// </summary>
        public static TLanguageCode ConvertToTransport(this LanguageCode code)
        {
            return code == null ? null : new TLanguageCode { code = code.Code };
        }
    }
}
