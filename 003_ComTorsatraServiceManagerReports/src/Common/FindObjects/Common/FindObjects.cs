using System.Collections.Generic;
using System.Threading.Tasks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.Common
{
    /// <summary>
    /// The objects a search found (one page of them) and how many match in all.
    /// </summary>
    public class FindObjects<T>
    {
        public FindObjects()
            : this(new T[0], 0)
        {
        }

        public FindObjects(IReadOnlyList<T> items, int totalCount)
        {
            Items = items;
            TotalCount = totalCount;
        }

        public IReadOnlyList<T> Items { get; }

        public int TotalCount { get; }
    }

    /// <summary>
    /// Searches the objects one is picked from by a mask typed in a search box.
    /// </summary>
    public interface IFindSingleObjectService<T>
    {
        Task<FindObjects<T>> Find(string mask);
    }
}
