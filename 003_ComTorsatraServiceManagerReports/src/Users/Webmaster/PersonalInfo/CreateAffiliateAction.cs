namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.PersonalInfo
{
    using System.Threading.Tasks;
    using BizLogic;
    using CommManagers;
    using Helpers;
    using ReportsBase;

    /// <summary>
    /// Opens the card of a new affiliate: his login, password and campaign with his personal data;
    /// saving the card registers him.
    /// </summary>
    class CreateAffiliateAction : ServerTreeAction
    {
        protected override string Permission => "Register affiliate";

        public override string GetCaption() => "Register affiliate";

        protected override void Execute(IServer server)
        {
            OpenObjectAction.ObjectManager.OpenObject(new BLNewWebmasterPersonal(server), card => Register((BLNewWebmasterPersonal)card.DisplayedObject));
        }

        /// <summary>
        /// Saves the new affiliate, after his values are checked; the server's answer comes back as
        /// the affiliate's personal data.
        /// </summary>
        public static async Task<bool> Register(BLNewWebmasterPersonal affiliate)
        {
            var problems = affiliate.Verify();
            if (problems.Count > 0)
            {
                MessageHelper.ShowErrorMessage(string.Join("\n", problems));
                return false;
            }

            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SAVE_OBJECT, server: affiliate.Server, new object[] { affiliate }, typeof(BLWebmasterPersonal));
            if (!result.IsLoaded)
            {
                MessageHelper.ShowErrorMessage(string.Join("\n", System.Linq.Enumerable.Select(result.LogicErrors, error => error.Code)));
            }

            return result.IsLoaded;
        }
    }
}
