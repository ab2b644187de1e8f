/*
 * Decides whether a table setting can be opened and opens it for editing or viewing, checking
 * permissions on the server given at construction. Boost pools and ordinary tables use separate
 * permission names.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups
{
    internal class OpenTableSettingService
    {
        private readonly IServer server;

        public OpenTableSettingService(IServer server)
        {
            this.server = server;
        }

        public bool IsOpenEnabled(bool isBoost, bool isPrivateTable, bool isTableSettingActive)
        {
            // A private table is never openable. An active setting needs view permission: with
            // edit permission alone, an active setting gives false.
            return !isPrivateTable && ((IsEditEnabled(isBoost) && !isTableSettingActive) || IsViewEnabled(isBoost));
        }

        public void Open(BLBaseGUID tableSettingId, bool isBoost, bool isTableSettingActive)
        {
            // When neither permission holds, Open does nothing.
            if (IsEditEnabled(isBoost) && !isTableSettingActive)
            {
                new PokerTableGroupActionLogic(server).Edit(tableSettingId);
            }
            else if (IsViewEnabled(isBoost))
            {
                new PokerTableGroupActionLogic(server).View(tableSettingId);
            }
        }

        private bool IsEditEnabled(bool isBoost)
        {
            return PermissionsUtils.Check(isBoost ? "Edit boost pool settings" : "Edit poker table group", server);
        }

        private bool IsViewEnabled(bool isBoost)
        {
            return PermissionsUtils.Check(isBoost ? "View boost pool settings" : "View poker table group", server);
        }
    }
}
