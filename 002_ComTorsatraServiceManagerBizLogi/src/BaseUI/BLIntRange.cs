using System;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A range of whole numbers, such as the places a player shares; an unset end leaves the range
    /// open on that side.
    /// </summary>
    [Serializable]
    public class BLIntRange
    {
        public BLIntRange(TIntRange transport)
        {
            From = transport?.from;
            To = transport?.to;
        }

        public int? From { get; }

        public int? To { get; }

        /// <summary>
        /// One number when both ends are the same, else both ends.
        /// </summary>
        public override string ToString()
        {
            return From == To ? $"{From}" : $"{From} - {To}";
        }
    }
}
