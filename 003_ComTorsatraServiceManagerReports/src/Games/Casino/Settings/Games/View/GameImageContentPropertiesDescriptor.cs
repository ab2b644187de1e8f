/*
 * Registers a resource file and the "ImageTemplate" value template key for ImageContent report
 * properties. The static property exposes the same key so other code can use it.
 */
using Com.Torsatra.ServiceManager.Reports.Base.Property;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.CasinoGamesAppearance;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View
{
    internal class GameImageContentPropertiesDescriptor : ReportPropertyDescriptor<ImageContent>
    {
        public static string ImageTemplate => "ImageTemplate";

        public GameImageContentPropertiesDescriptor()
        {
            HasResourceName("GameImageContentResources.xaml");
            HasValueTemplateKey(ImageTemplate);
        }
    }
}
