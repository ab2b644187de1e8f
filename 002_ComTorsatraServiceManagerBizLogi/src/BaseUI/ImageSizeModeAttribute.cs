using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// How an image column or card field sizes its picture.
    /// </summary>
    public enum ImageSizeMode
    {
        /// <summary>
        /// The whole picture scaled into the cell, keeping its proportions.
        /// </summary>
        Fit
    }

    /// <summary>
    /// Sets how the picture of an ImageData property is sized where it is shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ImageSizeModeAttribute : Attribute
    {
        public ImageSizeModeAttribute(ImageSizeMode mode)
        {
            Mode = mode;
        }

        public ImageSizeMode Mode { get; }
    }
}
