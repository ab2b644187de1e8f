using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A filter condition on one player field that takes either one typed value (a mask for a
    /// text) or an uploaded list of exact values; the one not used is null.
    /// </summary>
    [Serializable]
    public abstract class TUploadFilterValues<T> : TBaseTransportObject
    {
        public T value;

        public T[] values;
    }

    /// <summary>
    /// A condition on the players' logins.
    /// </summary>
    [Serializable]
    public class TPlayerLogin : TUploadFilterValues<string>
    {
    }

    /// <summary>
    /// A condition on the players' short ids.
    /// </summary>
    [Serializable]
    public class TPlayerShortId : TUploadFilterValues<int?>
    {
    }

    /// <summary>
    /// A range of whole numbers; an unset end leaves the range open on that side.
    /// </summary>
    [Serializable]
    public class TIntRange : TBaseTransportObject
    {
        public int? from;

        public int? to;
    }
}
