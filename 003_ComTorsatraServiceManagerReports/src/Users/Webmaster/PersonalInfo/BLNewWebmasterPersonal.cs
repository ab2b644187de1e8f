/*
 * Form for a new affiliate. The server constructor sets up a fresh webmaster and campaign in the
 * base, and the column order lists the editable Login, Password and campaign fields instead of the
 * read-only ones.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.PersonalInfo
{
    using BizLogic;

    class BLNewWebmasterPersonal : BLWebmasterPersonal
    {
        public BLNewWebmasterPersonal(IServer server) : base(server)
        {
        }

        public override string[] GetOrderProperties()
        {
            return new[]
                {
                    "Login", "Password", "Email", "FirstName", "LastName",
                    "Address", "City", "State", "ZipCode", "Country",
                    "Phone", "RefCampaign", "RefCampaignType", "Url", "Language"
                };
        }

        protected BLNewWebmasterPersonal()
        {
        }
    }
}
