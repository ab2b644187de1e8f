using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// An action of a report tree node that works on the node's server, without a selection.
    /// </summary>
    public abstract class ServerTreeAction : ActionBase
    {
        protected override void Execute(ActionArgs args)
        {
            Execute(args.Controller.CurrentServer);
        }

        protected abstract void Execute(IServer server);
    }
}
