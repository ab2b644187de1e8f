/*
 * Editable business wrapper for a game owner transport. The constructor copies the name and turns
 * the raw type into a selector. The properties let the UI change both values. ConverToTransport
 * then builds a fresh transport from whatever the properties hold at that moment.
 */
using System;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;

using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

using static System.Linq.Queryable;
using static System.Linq.Enumerable;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo 
{
    public class BLGameOwner : BLBaseEditable<TGameOwner>
    {
        private TypesSelector type;
        private string name;

        public BLGameOwner(TGameOwner transport, IServer server) : base(transport, server)
        {
            // The type is resolved against the DYID_JACKPOT_OWNER_TYPE dictionary for this server,
            // so the selector offers that dictionary's entries with the transport's value
            // selected.
            this.type = TLConverter.GetTypesSelector("DYID_JACKPOT_OWNER_TYPE", server, transport.type);
            this.name = transport.name;
        }

        /// <summary>
        /// Reads through the properties, so edits made after construction are what get sent back.
        /// </summary>
        protected override TGameOwner ConverToTransport()
        {
            return new TGameOwner
            {
                name = this.Name,
                type = TLConverter.PrepareSelected(this.Type)
            };
        }

        public TypesSelector Type
        {
            get => type;
            set => type = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }
    }
}
