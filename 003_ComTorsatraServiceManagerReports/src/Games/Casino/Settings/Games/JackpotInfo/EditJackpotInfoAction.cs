/*
 * Edit action for the jackpot report that opens the editor matching the selected jackpot's type.
 * CheckState returns false only for the first contest type. The controller overload of Execute
 * casts the selection and awaits the private dispatcher, which picks one service or action logic
 * per type and throws for any other type. Errors from that work, including the unsupported-type
 * exception, are caught and passed to MessageHelper.ProcessError.
 */
using System;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Contest;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;

using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase;
using System.Diagnostics.CodeAnalysis;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
 
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    internal class EditJackpotInfoAction : ReportsBase.SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Edit jackpot";
        }

        /// <summary>
        /// Permission key used by the base class; it matches the caption text.
        /// </summary>
        protected override string Permission => "Edit jackpot";

        /// <summary>
        /// Only ContestJackpot is refused here; ContestJackpotV2 passes and has its own editor
        /// below.
        /// </summary>
        protected override bool CheckState(BLBase selectedObject)
        {
            JackpotReport jp = (JackpotReport) selectedObject; 
            return jp.JackpotType != JackpotType.ContestJackpot; 
        }

        private async Task Execute(JackpotReport jackpot, ILinksManager linksManager)
        {
            JackpotType type = jackpot.JackpotType;
            var id = jackpot.Guid;
            var server = jackpot.Server;
            // Casino jackpots are loaded first, and the settings form opens only when the load
            // succeeded; otherwise this branch does nothing more.
            if (type == JackpotType.CasinoJackpot)
            {
                JackpotRepository repo = new JackpotRepository(server);
                CallResult<BLJackpotSettings>
                    getJackpot = await repo.GetJackpot<BLJackpotSettings>(id);
                if (getJackpot.IsLoaded)
                {
                    JackpotSettingsHelper.ShowEditJackpotsettingsForm(getJackpot.Value, server);
                }
            }
            else if (type == JackpotType.BadBeatJackpot)
            {
                new BadBeatJackpotService(server).Edit(id);
            }
            else if (type == JackpotType.GoldJackpot)
            {
                new EditGoldJackpotActionLogic(id, server).Call();
            }
            else if (type == JackpotType.ContestJackpotV2)
            {
                // Only the contest V2 and windfall branches are awaited; the other branches call
                // their services without awaiting.
                await new EditContestJackpotActionLogic(server, linksManager).Call(id);
            }
            else if (type == JackpotType.WindfallJackpot)
            {
                await new WindfallJackpotActionLogic(server).Call(id);
            }
            else if (type == JackpotType.TournamentJackpot)
            {
                new TournamentJackpotService(server).Edit(id);
            }
            else if (type == JackpotType.BountyJackpot)
            {
                // The bounty editor receives null as its second argument.
                new BountyJackpotService(server).Edit(id, null);
            }
            else
            {
                // Reached for any type not listed above, including ContestJackpot, which
                // CheckState already refuses.
                throw new TorsatraException("Unsupported jackpot type: " + type);
            }
        }

        /// <summary>
        /// Declared async void so it fits the base override. Exceptions from an async void method
        /// cannot be caught by its caller, so this try/catch is where failures from the awaited
        /// editors end up.
        /// </summary>
        protected override async void Execute(BLBase selectedObject, IController controller)
        {
            try
            {
                JackpotReport jackpot = (JackpotReport) selectedObject;

                await Execute(jackpot, controller.LinksManager);
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
            }
        }

        /// <summary>
        /// This overload always throws; the action runs only through the controller overload.
        /// </summary>
        protected override void Execute(BLBase selectedObject)
        {
            throw new NotSupportedException();
        }
    }
}
