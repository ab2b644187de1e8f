using System.Collections.Generic;

using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// What a server sends back for one call, still in transport form: the objects asked for, the
    /// objects the call changed, the logic errors that refused it, and for a paged list the number
    /// of all matching rows.
    /// </summary>
    public class ServerCallReply
    {
        private static readonly object[] NoObjects = new object[0];

        public ServerCallReply(IReadOnlyList<object> objects = null, IReadOnlyList<object> changedObjects = null,
                               IReadOnlyList<TLogicError> logicErrors = null, long totalRecords = 0)
        {
            Objects = objects ?? NoObjects;
            ChangedObjects = changedObjects ?? NoObjects;
            LogicErrors = logicErrors ?? new TLogicError[0];
            TotalRecords = totalRecords;
        }

        public IReadOnlyList<object> Objects { get; }

        public IReadOnlyList<object> ChangedObjects { get; }

        public IReadOnlyList<TLogicError> LogicErrors { get; }

        public long TotalRecords { get; }
    }
}
