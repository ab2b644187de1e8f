using System;
using System.Diagnostics;

namespace Com.Torsatra.ServiceManager.Helpers
{
    /// <summary>
    /// A page of the online documentation, given by its path under the documentation site.
    /// </summary>
    public class WebDocPage
    {
        public WebDocPage(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// The page's full address on the given documentation site.
        /// </summary>
        public Uri GetUri(WebDocPageUrl webDocPageUrl)
        {
            return new Uri(new Uri(webDocPageUrl.Url.TrimEnd('/') + "/"), Path.TrimStart('/'));
        }

        /// <summary>
        /// Opens the page in the default browser.
        /// </summary>
        public void Open(WebDocPageUrl webDocPageUrl)
        {
            Process.Start(GetUri(webDocPageUrl).AbsoluteUri);
        }
    }
}
