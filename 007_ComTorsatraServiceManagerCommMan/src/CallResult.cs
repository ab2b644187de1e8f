using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.CommManagers
{
    /// <summary>
    /// A value a repository got from the server, or Empty when the call did not load.
    /// </summary>
    public class CallResult<T>
    {
        /// <summary>
        /// The result of a call that did not load: IsLoaded false, Value default.
        /// </summary>
        public static readonly CallResult<T> Empty = new CallResult<T>(default(T), false);

        public CallResult(T value)
            : this(value, true)
        {
        }

        protected CallResult(T value, bool isLoaded)
        {
            Value = value;
            IsLoaded = isLoaded;
        }

        public bool IsLoaded { get; }

        public T Value { get; }
    }

    /// <summary>
    /// A list a repository got from the server, or EmptyList when the call did not load.
    /// </summary>
    public class ListCallResult<T> : CallResult<IReadOnlyList<T>>
    {
        /// <summary>
        /// The shared result of a call that did not load: IsLoaded false, Value an empty list, never null.
        /// </summary>
        public static readonly ListCallResult<T> EmptyList = new ListCallResult<T>();

        public ListCallResult(IReadOnlyList<T> value)
            : base(value)
        {
        }

        private ListCallResult()
            : base(new T[0], false)
        {
        }
    }
}
