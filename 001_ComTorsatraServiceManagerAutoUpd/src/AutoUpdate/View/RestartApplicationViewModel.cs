/*
 * View model for the restart prompt; its Save does nothing, and all other behaviour comes from
 * SaveViewModel.
 */
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.AutoUpdater.AutoUpdate.View
{
    public class RestartApplicationViewModel : SaveViewModel
    {
        protected override void Save()
        {
            // close button
        }
    }
}
