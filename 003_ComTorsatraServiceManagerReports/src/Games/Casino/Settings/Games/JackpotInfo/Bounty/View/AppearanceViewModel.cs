/*
 * Edits a bounty jackpot appearance object in place: the HasMinTier, MinTier and BannerColor
 * setters write through to it, and a colour change rebuilds a tinted banner preview. The
 * constructor scales the icon editor's preview to a fixed height, copies the preview icon size and
 * offset from the defaults, and builds the first preview. Minimum tier is checked only while it is
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl;
using Size = System.Drawing.Size;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

class AppearanceViewModel : BaseValidateViewModel
{
    /// <summary>
    /// Fixed preview height in pixels; the width follows the default icon's aspect ratio.
    /// </summary>
    private const int iconPreviewHeight = 40;

    private IconViewModel? iconViewModel;
    private int minTier;
    private ImageSource? bannerPreview;

    public AppearanceViewModel(BountyJackpotAppearance appearance, SessionContext context)
    {
        Appearance = appearance;
        MinTier = appearance.MinTier;

        var iconSize = appearance.Default.IconSize;
        // Integer arithmetic: a 120x60 default gives 120*40/60 = 80, so the preview is 80x40; a
        // zero default height would throw DivideByZeroException.
        var iconPreviewSize = new Size(iconSize.Width * iconPreviewHeight / iconSize.Height, iconPreviewHeight);
        IconViewModel = new IconViewModel(appearance.Icon, context.WebDocPageUrl.Value)
        {
            AllowedSize = iconSize,
            PreviewSize = iconPreviewSize
        };

        var previewIconSize = appearance.Default.SmBannerPreviewIconSize;
        IconSize = new Size(previewIconSize.Width, previewIconSize.Height);
        var previewIconLocation = appearance.Default.SmBannerPreviewIconCoordinates;
        // The coordinates are stored as a size, so Width becomes the left offset and Height the
        // top offset.
        IconLocation = new Thickness(previewIconLocation.Width, previewIconLocation.Height, 0, 0);

        WinnersViewModel = new(appearance, context.WebDocPageUrl);
        BannerPreview = CreateBannerPreview();
    }

    public BountyJackpotAppearance Appearance { get; }

    #region fields

    public bool HasMinTier
    {
        get => Appearance.HasMinTier;
        set
        {
            Appearance.HasMinTier = value;
            OnPropertyChanged();
        }
    }
    public int MinTier
    {
        get => minTier;
        set
        {
            // Appearance.MinTier is written only when the overridden SetPropertyValue returns
            // true, so a value with an error-level problem stays in the field while the appearance
            // keeps its last accepted value.
            if (SetPropertyValue(ref minTier, value))
            {
                Appearance.MinTier = value;
            }
        }
    }
    public System.Windows.Media.Color BannerColor
    {
        get => Appearance.BannerColor;
        set
        {
            Appearance.BannerColor = value;
            OnPropertyChanged();
            // Rebuilt after the write because CreateBannerPreview reads the colour back from
            // Appearance.
            BannerPreview = CreateBannerPreview();
        }
    }
    public IconViewModel? IconViewModel
    {
        get => iconViewModel;
        private set => SetPropertyValue(ref iconViewModel, value);
    }
    public ImageSource? BannerPreview
    {
        get => bannerPreview;
        set => SetPropertyValue(ref bannerPreview, value);
    }
    public Size IconSize { get; }
    public Thickness IconLocation { get; }
    public WinnersViewModel WinnersViewModel { get; }

    #endregion

    protected override bool SetPropertyValue<T>(ref T currentValue, T value, [CallerMemberName] string propertyName = null!)
    {
        if (!base.SetPropertyValue(ref currentValue, value, propertyName)) return false;

        // Returns false if any error recorded for the property has ErrorType.Error, even though
        // the base has already changed the value.
        return GetErrors(propertyName).Cast<ValidationErrors>().All(error => error.ErrorType != ErrorType.Error);
    }

    #region validation

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        if (propertyName == nameof(MinTier) && HasMinTier)
        {
            // Inclusive range: 1 and 99 pass, 0 and 100 fail; with HasMinTier off any value
            // passes.
            if (MinTier < 1 || MinTier > 99)
            {
                yield return new ValidationError("Value must be between 1 and 99", false);
            }
        }
    }

    #endregion

    /// <summary>
    /// Multiplies each base pixel by the banner colour, then by the matching pixel of the colour
    /// image; for one channel, base 200, colour 128 and image 255 give 200*128/255 = 100, then
    /// 100*255/255 = 100.
    /// </summary>
    private ImageSource CreateBannerPreview()
    {
        // Converted to a GDI colour because the Multiply extension works on System.Drawing.Color.
        var bannerColor = System.Drawing.Color.FromArgb(
            BannerColor.A,
            BannerColor.R,
            BannerColor.G,
            BannerColor.B);
        // The base bitmap is painted in place and becomes the output image.
        var bannerBase = new Bitmap(new MemoryStream(Appearance.Default.SmBannerPreviewBase.Bytes));
        var bannerColorSource = new Bitmap(new MemoryStream(Appearance.Default.SmBannerPreviewColor.Bytes));
        // Only the overlap of the two images is tinted, which keeps GetPixel in bounds; base
        // pixels outside it keep their colour.
        var width = Math.Min(bannerBase.Width, bannerColorSource.Width);
        var height = Math.Min(bannerBase.Height, bannerColorSource.Height);
        for (var x = 0; x < width; ++x)
        {
            for (var y = 0; y < height; ++y)
            {
                var basePixel = bannerBase.GetPixel(x, y);
                var loadedPixel = bannerColorSource.GetPixel(x, y);
                var pixel = basePixel.Multiply(bannerColor).Multiply(loadedPixel);
                bannerBase.SetPixel(x, y, pixel);
            }
        }

        // The HBITMAP from GetHbitmap is a GDI handle that is released once the source is built.
        var hBitmap = bannerBase.GetHbitmap();
        try
        {
            return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
        }
        finally
        {
            // In finally so the handle is freed even when the conversion throws.
            DeleteObject(hBitmap);
        }
    }

    [DllImport("gdi32.dll")]
    private static extern bool DeleteObject(IntPtr hObject);
}
