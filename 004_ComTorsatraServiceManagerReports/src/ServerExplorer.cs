namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// The default explorer: a tree per server logged in to, whose root object is the server of
    /// the open node.
    /// </summary>
    public class ServerExplorer : BLControllerBase
    {
        public const string NAME = "Server Explorer";

        public ServerExplorer()
            : base(NAME)
        {
        }

        public override object GetRootObject()
        {
            return CurrentServer;
        }
    }
}
