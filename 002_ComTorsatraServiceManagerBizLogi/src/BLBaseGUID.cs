using System;

using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// The id of a server object. Two ids are equal when they are of the same type and hold the same value,
    /// so a BLGUID never equals the plain BLBaseGUID of the same value.
    /// </summary>
    [Serializable]
    public class BLBaseGUID : IEquatable<BLBaseGUID>
    {
        /// <summary>
        /// The empty id, for what stands for no object, such as a default entry.
        /// </summary>
        public static readonly BLBaseGUID EmptyGuid = new BLBaseGUID(Guid.Empty.ToString());

        private readonly string value;

        public BLBaseGUID(string value)
        {
            this.value = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Copies the value of another id, of whatever type, into a plain BLBaseGUID.
        /// </summary>
        public BLBaseGUID(BLBaseGUID guid)
            : this(guid.value)
        {
        }

        public BLBaseGUID(TGuid guid)
            : this(guid.value)
        {
        }

        public string Value => value;

        /// <summary>
        /// True for an id that names no object: an empty value or the empty guid.
        /// </summary>
        public bool IsEmpty => value.Length == 0 || Equals(EmptyGuid);

        public bool Equals(BLBaseGUID other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return other.GetType() == GetType() && string.Equals(value, other.value, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj) => Equals(obj as BLBaseGUID);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(value);

        public override string ToString() => value;
    }
}
