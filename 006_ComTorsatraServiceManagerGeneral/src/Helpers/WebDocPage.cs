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

        /// <summary>
        /// The page's path, e.g. to choose between pages before opening one.
        /// </summary>
        public static implicit operator string(WebDocPage page)
        {
            return page?.Path;
        }
    }

    /// <summary>
    /// Opens documentation pages given by their paths.
    /// </summary>
    public static class WebDocPageExtensions
    {
        public static void Open(this string path, WebDocPageUrl webDocPageUrl)
        {
            new WebDocPage(path).Open(webDocPageUrl);
        }
    }
}
