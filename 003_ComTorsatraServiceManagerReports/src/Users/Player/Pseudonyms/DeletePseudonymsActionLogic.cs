/*
 * Asks the user to confirm deleting a given list of pseudonym ids and, only on a Yes answer, sends
 * the whole list to PseudonymsRepository.DeletePseudonyms in one call.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    public class DeletePseudonymsActionLogic
    {
        private readonly List<BLBaseGUID> ids;
        private readonly IServer server;

        public DeletePseudonymsActionLogic(List<BLBaseGUID> ids, IServer server)
        {
            this.ids = ids;
            this.server = server;
        }

        public void Call()
        {
            var repository = new PseudonymsRepository(server);

            // The question shows the id count, for example "Do you want to delete 3 pseudonyms";
            // any answer other than Yes returns without a server call.
            if (MessageHelper.ShowQuestionMessageYesNo($"Do you want to delete {ids.Count} pseudonyms")
                != DialogResult.Yes)
            {
                return;
            }

            repository.DeletePseudonyms(ids);
        }
    }
}
