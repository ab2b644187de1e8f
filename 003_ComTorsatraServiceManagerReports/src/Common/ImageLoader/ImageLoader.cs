using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.ImageLoader
{
    /// <summary>
    /// Loads an image from an address.
    /// </summary>
    public static class ImageLoader
    {
        /// <summary>
        /// The image's bytes; a failure to download it or bytes that are no image give the reason.
        /// </summary>
        public static async Task<Result<byte[]>> LoadImage(Uri uri)
        {
            byte[] bytes;
            try
            {
                using (var client = new WebClient())
                {
                    bytes = await client.DownloadDataTaskAsync(uri);
                }
            }
            catch (WebException e)
            {
                return Result.Failure<byte[]>(e.Message);
            }

            try
            {
                using (var stream = new MemoryStream(bytes))
                using (Image.FromStream(stream))
                {
                    return Result.Success(bytes);
                }
            }
            catch (ArgumentException)
            {
                return Result.Failure<byte[]>("The file is not an image.");
            }
        }
    }
}
