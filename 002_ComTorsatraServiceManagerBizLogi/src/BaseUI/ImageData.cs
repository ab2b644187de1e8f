using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// An image held by a business object, shown as a picture.
    /// </summary>
    [Serializable]
    public class ImageData
    {
    }
}
