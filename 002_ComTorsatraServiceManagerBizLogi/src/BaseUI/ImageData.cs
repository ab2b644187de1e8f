using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// An image held by a business object, shown as a picture.
    /// </summary>
    [Serializable]
    public class ImageData
    {
        public ImageData(byte[] content)
        {
            Content = content;
        }

        /// <summary>
        /// The image file's bytes.
        /// </summary>
        public byte[] Content { get; }
    }
}
