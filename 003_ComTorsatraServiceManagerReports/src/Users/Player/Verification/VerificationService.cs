namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Verification
{
    using System.Linq;
    using System.Threading.Tasks;
    using BizLogic;
    using CommManagers;
    using Helpers;

    /// <summary>
    /// Has the server verify a player's data (email, phone, SSN, address) with its verification
    /// services, and tells the user when it could not.
    /// </summary>
    internal class VerificationService
    {
        private readonly IServer server;

        public VerificationService(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// force: verify again the data that is verified already.
        /// </summary>
        public async Task<bool> VerifyPlayer(BLBaseGUID playerId, bool force)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.VERIFY_PLAYER, server, new object[] { playerId, force });
            if (!result.IsLoaded)
            {
                MessageHelper.ShowErrorMessage("The player's data could not be verified: " + string.Join(", ", result.LogicErrors.Select(error => error.Code)));
            }

            return result.IsLoaded;
        }
    }
}
