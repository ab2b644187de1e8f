using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.CommManagers.DictionaryService
{
    /// <summary>
    /// The items a dictionary-service call returned, each built into T; not loaded, and empty, when
    /// the call failed or a logic error refused it.
    /// </summary>
    public class DictionaryServiceResult<T>
    {
        internal DictionaryServiceResult(bool isLoaded, IReadOnlyList<T> objects)
        {
            IsLoaded = isLoaded;
            Objects = objects;
        }

        public bool IsLoaded { get; }

        public IReadOnlyList<T> Objects { get; }
    }
}
