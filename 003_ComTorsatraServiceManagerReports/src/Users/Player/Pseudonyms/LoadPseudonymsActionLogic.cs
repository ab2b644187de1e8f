/*
 * Builds the pseudonym import window around a new PseudonymsViewModel and PseudonymsService bound
 * to the given server, and shows it each time Call runs.
 */
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    public class LoadPseudonymsActionLogic
    {
        private readonly IServer server;

        public LoadPseudonymsActionLogic(IServer server)
        {
            this.server = server;
        }

        public void Call()
        {
            var window = new LoadPseudonymsWindow(new PseudonymsViewModel(new PseudonymsService(server)));
            window.Show();
        }
    }
}
