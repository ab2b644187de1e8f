using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Ajustments
{
    /// <summary>
    /// Opens an adjustment screen: the subclass builds the view model for what is adjusted, this
    /// class shows it in the adjustment window.
    /// </summary>
    internal abstract class BaseAdjustmentActionLogic
    {
        protected readonly IServer server;

        protected BaseAdjustmentActionLogic(IServer server)
        {
            this.server = server;
        }

        protected abstract BaseAdjustmentViewModel CreateViewModel();

        public void Call()
        {
            var window = new AdjustmentWindow(CreateViewModel());
            window.ShowDialog();
        }
    }
}
