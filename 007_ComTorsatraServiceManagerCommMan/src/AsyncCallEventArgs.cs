using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// The outcome of one server call. A call that went through and that no logic error refused is
    /// loaded; one that failed on the way (no channel, an exception, a result that could not be
    /// built) is not loaded and has no objects and no logic errors.
    /// </summary>
    public class AsyncCallEventArgs : EventArgs
    {
        private static readonly object[] NoObjects = new object[0];

        internal AsyncCallEventArgs(IReadOnlyList<object> objects, IReadOnlyList<object> changedObjects,
                                    IReadOnlyList<BLLogicError> logicErrors, long totalRecords)
        {
            Objects = objects;
            ChangedObjects = changedObjects;
            LogicErrors = logicErrors;
            TotalRecords = totalRecords;
            IsLoaded = logicErrors.Count == 0;
        }

        private AsyncCallEventArgs()
        {
            Objects = NoObjects;
            ChangedObjects = NoObjects;
            LogicErrors = new BLLogicError[0];
        }

        /// <summary>
        /// A call that failed on the way.
        /// </summary>
        internal static AsyncCallEventArgs Failed => new AsyncCallEventArgs();

        /// <summary>
        /// The same outcome with its objects and changed objects taken on by the selector (e.g. the
        /// values of the converters the call built).
        /// </summary>
        public AsyncCallEventArgs SelectObjects(Func<object, object> selector)
        {
            return new AsyncCallEventArgs(Objects.Select(selector).ToList(), ChangedObjects.Select(selector).ToList(), LogicErrors, TotalRecords, IsLoaded);
        }

        private AsyncCallEventArgs(IReadOnlyList<object> objects, IReadOnlyList<object> changedObjects,
                                   IReadOnlyList<BLLogicError> logicErrors, long totalRecords, bool isLoaded)
        {
            Objects = objects;
            ChangedObjects = changedObjects;
            LogicErrors = logicErrors;
            TotalRecords = totalRecords;
            IsLoaded = isLoaded;
        }

        /// <summary>
        /// True when the server ran the call without a logic error.
        /// </summary>
        public bool IsLoaded { get; }

        /// <summary>
        /// The objects the call returned, built into the result types named by the caller, or the
        /// raw transports when none was named.
        /// </summary>
        public IReadOnlyList<object> Objects { get; }

        /// <summary>
        /// The objects the call created or changed, built like Objects.
        /// </summary>
        public IReadOnlyList<object> ChangedObjects { get; }

        /// <summary>
        /// The rules of the server that refused the call.
        /// </summary>
        public IReadOnlyList<BLLogicError> LogicErrors { get; }

        /// <summary>
        /// For a paged list, the number of all rows that match, which can exceed Objects.Count.
        /// </summary>
        public long TotalRecords { get; }
    }
}
