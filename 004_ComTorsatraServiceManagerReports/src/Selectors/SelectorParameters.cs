using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.ReportsBase.Selectors
{
    /// <summary>
    /// What a selector of a filter is made with: the server the filter is for.
    /// </summary>
    public class SelectorParameters
    {
        public SelectorParameters(IServer server)
        {
            Server = server;
        }

        public IServer Server { get; }
    }
}
