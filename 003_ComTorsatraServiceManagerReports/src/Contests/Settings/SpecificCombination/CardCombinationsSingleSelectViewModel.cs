using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination;
using Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedSingleSelectorControl;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SpecificCombination
{
    /// <summary>
    /// A choice of one card combination among those of a game type, listed by their groups.
    /// </summary>
    public class CardCombinationsSingleSelectViewModel : GroupedSingleSelectViewModel<BLBaseGUID>
    {
        /// <summary>
        /// Lists the combinations of the groups in place of those listed before; the chosen
        /// combination stays chosen when it is listed again, else the first one is chosen.
        /// </summary>
        public void SetCombinationGroups(IReadOnlyDictionary<string, IReadOnlyList<Combination>> combinationGroups)
        {
            var chosen = SelectedKey;
            Init(combinationGroups.ToDictionary(
                group => group.Key,
                group => (IReadOnlyDictionary<BLBaseGUID, string>)group.Value.ToDictionary(combination => combination.Id, combination => combination.Name)));
            if (chosen == null)
            {
                return;
            }

            SelectedKey = chosen;
            if (SelectedKey == null)
            {
                SelectFirst();
            }
        }
    }
}
