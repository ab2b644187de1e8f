/*
 * Multiplies two GDI colours channel by channel, rescaling each product to 0–255.
 */
using System.Drawing;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

public static class ColorExtensions
{
    public static Color Multiply(this Color color, Color other)
    {
        // Integer division truncates: 128*128/255 gives 64; the largest product, 255*255/255, is
        // 255.
        var alpha = Math.Min(color.A * other.A / 255, 255);
        var red = Math.Min(color.R * other.R / 255, 255);
        var green = Math.Min(color.G * other.G / 255, 255);
        var blue = Math.Min(color.B * other.B / 255, 255);

        return Color.FromArgb(alpha, red, green, blue);
    }
}
