using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable
{
    /// <summary>
    /// What the TLT editor's conditions may use: the parameters of the formula menu and the
    /// objects a condition can test.
    /// </summary>
    internal class TournamentLbpTableConfig
    {
        public TournamentLbpTableConfig(IReadOnlyList<string> formulaParameters, IReadOnlyDictionary<string, BLConditionObject> conditionObjects)
        {
            FormulaParameters = formulaParameters;
            ConditionObjects = conditionObjects;
        }

        public IReadOnlyList<string> FormulaParameters { get; }

        public IReadOnlyDictionary<string, BLConditionObject> ConditionObjects { get; }
    }
}
