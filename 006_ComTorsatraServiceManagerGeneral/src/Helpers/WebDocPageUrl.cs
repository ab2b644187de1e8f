namespace Com.Torsatra.ServiceManager.Helpers
{
    /// <summary>
    /// The address of the documentation site, which is served by the server the user works on.
    /// </summary>
    public class WebDocPageUrl
    {
        public WebDocPageUrl(string url)
        {
            Url = url;
        }

        public string Url { get; }

        /// <summary>
        /// The site's address, as the editors take it.
        /// </summary>
        public string Value => Url;
    }
}
