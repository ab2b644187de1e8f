/*
 * Sends the search text to the server's user search and turns each user the server returns into a
 * FoundUserRow that wraps a BLUser bound to the same server. A refused or failed call yields an
 * empty list instead of an error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.User
{
    /// <summary>
    /// Searches the server's users by a part of the login.
    /// </summary>
    public class FindUserService
    {
        private readonly IServer server;

        public FindUserService(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// The users found; none when the server refuses.
        /// </summary>
        public async Task<IReadOnlyList<FoundUserRow>> FindUsers(string text)
        {
            // A null text is sent as an empty string, so the server always gets a string argument.
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.FIND_USERS, server, new object[] { text ?? string.Empty });
            if (!result.IsLoaded)
            {
                return new FoundUserRow[0];
            }

            // The list is built at once by ToList, and a missing guid or user type stays null
            // rather than becoming a BLBaseGUID.
            return result.Objects.Cast<TFoundUser>().Select(user => new FoundUserRow(new BLUser(server)
            {
                Guid = user.guid == null ? null : new BLBaseGUID(user.guid),
                Name = user.name,
                FullName = user.fullName,
                UserType = user.userType == null ? null : new BLBaseGUID(user.userType)
            })).ToList();
        }
    }
}
