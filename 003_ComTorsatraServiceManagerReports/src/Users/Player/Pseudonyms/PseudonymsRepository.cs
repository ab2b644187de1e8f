/*
 * Wraps the three server calls of the pseudonym feature, upload, horizon config and delete, each
 * sent through SimplifiedServiceCall.AsyncCallTask with a method id and a single argument and
 * returned as a task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    internal class PseudonymsRepository : BaseRepository
    {
        public PseudonymsRepository(IServer server) : base(server)
        {
        }

        public Task<AsyncCallEventArgs> SetPseudonym(byte[] image, string pseudonym)
        {
            var args = new PseudonymArgs(image, pseudonym);
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_PSEUDONYM, server, new object[] { args.CreateTransport() }, null);
        }

        /// <summary>
        /// The horizon is the only config value sent; PseudonymsService passes the current UTC time
        /// here when the user asks for existing pseudonyms to be deleted before an import.
        /// </summary>
        public Task<AsyncCallEventArgs> SetPseudonymsConfig(DateTime horizon)
        {
            var config = new BLPseudonymConfig(horizon);
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SET_PSEUDONYMS_CONFIG, server,
                new object[] { config.CreateTransport() }, null);
        }

        /// <summary>
        /// The id list is converted to a transport GUID array; unlike the other two calls this one
        /// passes typeof(BLPseudonym) as the last argument.
        /// </summary>
        public Task<AsyncCallEventArgs> DeletePseudonyms(IReadOnlyList<BLBaseGUID> ids)
        {
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.DELETE_PSEUDONYMS, server,
                new object[] { TLConverter.PrepareGuidArray(ids) }, typeof(BLPseudonym));
        }
    }
}
