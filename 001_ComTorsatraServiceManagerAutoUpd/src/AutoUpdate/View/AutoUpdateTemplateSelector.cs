/*
 * Picks the WPF data template for an AutoUpdateState value. The five template properties are
 * assigned from outside, and SelectTemplate maps each enum member to one of them. Any item that is
 * not an AutoUpdateState, including null, gets null, so no template is chosen.
 */
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.AutoUpdater.AutoUpdate.View
{
    public class AutoUpdateTemplateSelector : DataTemplateSelector
    {
        public DataTemplate IncompatibleVersionTemplate { get; set; }

        public DataTemplate IncompatibleVersionUpdateNotFoundTemplate { get; set; }

        public DataTemplate UpdateTemplate { get; set; }

        public DataTemplate UpdateOlderTemplate { get; set; }

        public DataTemplate InstallerUpdateTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            AutoUpdateState state;

            // The type test rejects null and every other type before the unboxing cast, so the
            // cast below cannot throw.
            if (item is AutoUpdateState)
            {
                state = (AutoUpdateState)item;
            }
            else
            {
                return null;
            }

            switch (state)
            {
                case AutoUpdateState.IncompatibleVersion:
                    return this.IncompatibleVersionTemplate;
                case AutoUpdateState.UpdateNotFound:
                    // UpdateNotFound maps to a property whose name does not match the enum member,
                    // so the XAML must assign the template to
                    // IncompatibleVersionUpdateNotFoundTemplate.
                    return this.IncompatibleVersionUpdateNotFoundTemplate;
                case AutoUpdateState.Update:
                    return this.UpdateTemplate;
                case AutoUpdateState.UpdateOlder:
                    return this.UpdateOlderTemplate;
                case AutoUpdateState.InstallerUpdate:
                    return this.InstallerUpdateTemplate;
                default:
                    return null;
            }
        }
    }
}
