/*
 * Image upload control tied to an image with a default: uploads are written into that image, and
 * the reset command restores the default and shows its bytes.
 */
using System.Drawing;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

public class IconViewModel : UploadImageViewModel
{
    private readonly ImageWithDefault image;

    public IconViewModel(ImageWithDefault image, string serverUrlString) : base(serverUrlString)
    {
        this.image = image;
        Image = image.Bytes;
        CanBeEmpty = false;
        ClearButtonVisible = false;
        ResetButtonVisible = true;
        ResetCommand = new DelegateCommand(ResetToDefault);
    }

    protected override void ReplaceImage(byte[] newImage)
    {
        base.ReplaceImage(newImage);
        // The base runs first so Image already holds the new bytes when they are stored.
        image.Set(Image!);
    }

    private void ResetToDefault()
    {
        image.Reset();
        Image = image.Bytes;
    }
}
