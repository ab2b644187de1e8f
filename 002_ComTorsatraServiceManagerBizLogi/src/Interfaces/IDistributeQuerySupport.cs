/*
 * Takes a query id and reports whether distributed queries are supported.
 */
namespace Com.Torsatra.ServiceManager.BizLogic.Interfaces
{
    public interface IDistributeQuerySupport
    {
        void SetQuery(string queryId);

        bool IsDistributeQuerySupport { get; }
    }
}
