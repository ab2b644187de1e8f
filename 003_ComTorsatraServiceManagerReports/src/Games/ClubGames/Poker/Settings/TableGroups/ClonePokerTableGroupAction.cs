/*
 * Single-selection action that, under the "Clone poker table group" permission, clones the
 * selected object. It asks PokerTableGroupActionLogic for the object's server to clone it by Guid,
 * with no type check on the selection.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    /// <summary>
    /// Clones the selected poker table group.
    /// </summary>
    internal class ClonePokerTableGroupAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Clone table";
        }

        protected override string Permission 
        {
            get
            {
                return "Clone poker table group";
            }
        }
        protected override void Execute(BLBase selectedObject)
        {
            new PokerTableGroupActionLogic(selectedObject.Server).Clone(selectedObject.Guid);
        }
    }
}
