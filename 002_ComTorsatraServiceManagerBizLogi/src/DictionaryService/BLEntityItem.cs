/*
 * Base for dictionary entities with an id and name that are set once, built either from a
 * BLBaseGUID and name or from a transport TEntityItem.
 */
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic.DictionaryService
{
    public class BLEntityItem
    {
        private readonly BLBaseGUID guid;

        private readonly string name;

        protected BLEntityItem(BLBaseGUID guid, string name)
        {
            // Stores a new BLBaseGUID built from the argument, not the instance the caller passed.
            this.guid = new BLBaseGUID(guid); ;
            this.name = name;
        }

        protected BLEntityItem(TEntityItem entityItem, IServer server)
            : this(entityItem)
        {
        }
        
        protected BLEntityItem(TEntityItem entityItem)
        {
            guid = GetGuid(entityItem.guid);
            name = entityItem.name;
        }

        public BLBaseGUID Guid => guid;

        public string Name => name;

        /// <summary>
        /// A null transport id gives a null Guid; otherwise its value is wrapped in a new
        /// BLBaseGUID.
        /// </summary>
        protected static BLBaseGUID GetGuid(TGuid guid)
        {
            if (guid == null)
            {
                return null;
            }

            return new BLBaseGUID(guid.value);
        }
    }
}
