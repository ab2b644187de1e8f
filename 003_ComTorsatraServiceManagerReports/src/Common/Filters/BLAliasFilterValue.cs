/*
 * Holds an alias condition as either a set/not-set flag or a text mask. Each setter clears the
 * other, so at most one is present. CreateTransport copies both, passing the mask through
 * PrepareString.
 */
using System;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    [Serializable]
    public class BLAliasFilterValue
    {
        public BLAliasFilterValue()
        {
        }

        public bool? AliasIsSet { get; private set; }

        public string AliasMask { get; private set; }
        
        public void SetIsSet(bool isSet)
        {
            AliasIsSet = isSet;
            // The mask is cleared so that a flag and a mask never coexist.
            AliasMask = null;
        }

        public void SetMask(string mask)
        {
            AliasMask = mask;
            // The flag is cleared, and SetMask(null) leaves both empty.
            AliasIsSet = null;
        }

        public TAliasFilterValue CreateTransport()
        {
            return new TAliasFilterValue
            {
                aliasIsSet = AliasIsSet,
                aliasMask = AliasMask.PrepareString()
            };
        }
    }
}
