namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// What an action runs on: the explorer whose selection it takes, and whether it was called
    /// from the report tree (on the explorer's root object) rather than on the report's rows.
    /// </summary>
    public class ActionArgs
    {
        public ActionArgs(IController controller, bool callFromTree)
        {
            Controller = controller;
            CallFromTree = callFromTree;
        }

        public IController Controller { get; }

        public bool CallFromTree { get; }
    }
}
