/*
 * Builds transport arguments that carry a list of entity ids: a subclass supplies the empty
 * transport object and the base class fills in its guids. BLEntityItemArgs is the plain case,
 * creating a bare TEntityItemArgs.
 */
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.BizLogic.DictionaryService
{
    public abstract class BLBaseEntityItemArgs<T> : IDictionaryServiceTransportable
        where T : TEntityItemArgs
    {
        private readonly IReadOnlyList<BLBaseGUID> guids;

        protected abstract T CreateConcreteTransport();

        protected BLBaseEntityItemArgs()
        {
        }

        protected BLBaseEntityItemArgs(IReadOnlyList<BLBaseGUID> guids)
        {
            this.guids = guids;
        }

        /// <summary>
        /// Null or empty input maps to a null array, so this path never puts an empty guid array on
        /// the transport.
        /// </summary>
        private static TGuid[] PrepareGuidArray(IReadOnlyList<BLBaseGUID> guids)
        {
            if (guids == null || !guids.Any())
            {
                return null;
            }
            return BLHelper.PrepareGuidArray(guids);
        }

        public T CreateTransport()
        {
            // The subclass object is created first and guids is set after it, so any guids the
            // subclass put there is overwritten.
            var transport = CreateConcreteTransport();
            transport.guids = PrepareGuidArray(guids);
            return transport;
        }

        /// <summary>
        /// The interface entry point returns the same object, typed as the base TEntityItemArgs.
        /// </summary>
        TEntityItemArgs IDictionaryServiceTransportable.CreateTransport() => CreateTransport();
    }

    public class BLEntityItemArgs : BLBaseEntityItemArgs<TEntityItemArgs>
    {
        public BLEntityItemArgs()
        {
        }

        public BLEntityItemArgs(IReadOnlyList<BLBaseGUID> guids)
            : base(guids)
        {
        }

        protected override TEntityItemArgs CreateConcreteTransport() => new TEntityItemArgs();
    }
}
