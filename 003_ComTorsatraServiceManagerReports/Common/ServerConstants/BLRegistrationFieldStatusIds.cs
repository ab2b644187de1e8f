/*
 * Turns the transport record of four registration field status ids into business-logic ids, set
 * once in the constructor and read-only afterwards.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the ways a profile field is shown on a form.
    /// </summary>
    public class BLRegistrationFieldStatusIds
    {
        public BLRegistrationFieldStatusIds(TRegistrationFieldStatusIds transport)
        {
            // A null transport leaves all four ids null, because ?. skips the whole chain,
            // including GetBaseGUID.
            Required = transport?.required.GetBaseGUID();
            Optional = transport?.optional.GetBaseGUID();
            NotEditable = transport?.notEditable.GetBaseGUID();
            Hidden = transport?.hidden.GetBaseGUID();
        }

        public BLBaseGUID Required { get; }

        public BLBaseGUID Optional { get; }

        public BLBaseGUID NotEditable { get; }

        public BLBaseGUID Hidden { get; }
    }
}
