namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// An object the server knows by its id; a new object has none until it is saved.
    /// </summary>
    public abstract class Entity
    {
        protected Entity()
        {
        }

        protected Entity(BLBaseGUID id)
        {
            Id = id;
        }

        /// <summary>
        /// The server's id of the object; null for a new one.
        /// </summary>
        public BLBaseGUID Id { get; protected set; }
    }
}
