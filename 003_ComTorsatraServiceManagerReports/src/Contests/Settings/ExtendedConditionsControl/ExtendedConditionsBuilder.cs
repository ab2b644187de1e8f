using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Conditions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.ExtendedConditionsControl
{
    /// <summary>
    /// The logic of a conditions list's builder: puts a parameter of the formula menu into a
    /// condition and checks the conditions against the objects and parameters they may use.
    /// </summary>
    public class ExtendedConditionsBuilder
    {
        /// <summary>
        /// A parameter read from an object as the formula menu writes it ("tournament.buyIn"); a
        /// number such as 10.5 is not one.
        /// </summary>
        private static readonly Regex ParameterReference = new Regex(@"\b([A-Za-z_]\w*)\.([A-Za-z_]\w*)\b");

        private readonly IReadOnlyDictionary<string, BLConditionObject> conditionObjects;
        private readonly HashSet<string> formulas;

        public ExtendedConditionsBuilder(IReadOnlyDictionary<string, BLConditionObject> conditionObjects, IEnumerable<IMenuItem> menuItems)
        {
            this.conditionObjects = conditionObjects ?? new Dictionary<string, BLConditionObject>();
            formulas = new HashSet<string>((menuItems ?? Enumerable.Empty<IMenuItem>()).Select(item => item.Formula));
        }

        /// <summary>
        /// Adds the item's formula at the end of the condition, a space apart from what it holds.
        /// </summary>
        public void InsertFormula(ExtendedCondition condition, IMenuItem item)
        {
            var text = condition.Condition ?? string.Empty;
            condition.Condition = text.Length == 0 || char.IsWhiteSpace(text[text.Length - 1])
                ? text + item.Formula
                : text + " " + item.Formula;
        }

        /// <summary>
        /// The errors of the conditions, a line each, by their number in the list; null when every
        /// condition is set and reads only the menu's parameters of the condition objects.
        /// </summary>
        public string Check(IEnumerable<ExtendedCondition> conditions)
        {
            var errors = new List<string>();
            var number = 0;
            foreach (var condition in conditions)
            {
                number++;
                if (string.IsNullOrWhiteSpace(condition.Condition))
                {
                    errors.Add($"Condition {number} is empty");
                    continue;
                }

                foreach (Match reference in ParameterReference.Matches(condition.Condition))
                {
                    var objectName = reference.Groups[1].Value;
                    if (!conditionObjects.ContainsKey(objectName))
                    {
                        errors.Add($"Condition {number}: unknown object '{objectName}'");
                    }
                    else if (!formulas.Contains(reference.Value))
                    {
                        errors.Add($"Condition {number}: unknown parameter '{reference.Value}'");
                    }
                }
            }

            return errors.Count == 0 ? null : string.Join(Environment.NewLine, errors);
        }
    }
}
