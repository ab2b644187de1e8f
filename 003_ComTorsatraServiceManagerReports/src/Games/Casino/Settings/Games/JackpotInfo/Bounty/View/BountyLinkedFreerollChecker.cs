/*
 * Decides whether a bounty jackpot may be saved. Only jackpots with buy-in based prizes are
 * checked: the repository reports which tournament types use the jackpot. When any do, a warning
 * dialog lists them and the user chooses to continue or cancel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

class BountyLinkedFreerollChecker
{
    private readonly BountyJackpot jackpot;
    private readonly JackpotRepository repository;

    public BountyLinkedFreerollChecker(BountyJackpot jackpot, JackpotRepository repository)
    {
        this.jackpot = jackpot;
        this.repository = repository;
    }

    public async Task<bool> SaveAnyway()
    {
        if (!jackpot.BountySettings.IsPrizesByBuyIn)
        {
            return true;
        }

        var jackpotUsages = await GetLinkedFreerollTypes();
        if (jackpotUsages.Count == 0)
        {
            return true;
        }

        return SaveAnyway(jackpotUsages);
    }

    private async Task<IReadOnlyList<TourneyTypes>> GetLinkedFreerollTypes()
    {
        var result = await repository.AnalizeJackpotUsage(jackpot.Id);
        // A failed query counts as no usage, so the save is allowed.
        return result.IsLoaded ? result.Value : new List<TourneyTypes>();
    }
    
    private static bool SaveAnyway(IEnumerable<TourneyTypes> usageTournamentTypes)
    {
        // Only these two types have text; any other type in the usage list makes the indexer throw
        // KeyNotFoundException.
        var typeNames = new Dictionary<TourneyTypes, string>
        {
            [TourneyTypes.Regular] = "freeroll tournaments",
            [TourneyTypes.SitAndGo] = "freeroll sit'n'goes"
        };

        var tournamentTypeNames = usageTournamentTypes.Select(type => typeNames[type]);
        // With both types the message starts "Freeroll tournaments and freeroll sit'n'goes are
        // linked..." once the first letter is uppercased.
        var typeText = string.Join(" and ", tournamentTypeNames);
        var dialogResult = MessageDialog.Show(
            $"{typeText.FirstCharToUpper()} are linked to this jackpot.\n" +
            $"In the jackpot with the \"prizes by buy-ins\" payout structure, prizes are calculated as multipliers " +
            $"from the buy-in, so in the freeroll the prize will always be 0.\n" +
            $"Are you sure you want to save the jackpot?",
            "Warning", MessageBoxIcon.Warning, true, new[] { "Save anyway", "Cancel" }, "Save anyway", false);
        // Any other answer, including Cancel, returns false.
        return dialogResult == "Save anyway";
    }
}
