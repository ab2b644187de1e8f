using System;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// Address helpers.
    /// </summary>
    public static class UriExtensions
    {
        /// <summary>
        /// The address as given when it is absolute, else resolved against the server's address.
        /// </summary>
        public static Uri SetServerUriToRelativeUri(this Uri serverUri, string url)
        {
            // A path from the root ("/x") is relative here, though some platforms take it for a file path.
            return !url.StartsWith("/") && Uri.TryCreate(url, UriKind.Absolute, out var absolute) ? absolute : new Uri(serverUri, url);
        }
    }
}
