/*
 * Turns a list of parameter names into menu items for one condition object, which is fixed when
 * the creator is built. Create joins that object's name and each parameter into the item's
 * formula, and keeps the bare parameter as its caption.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.ExtendedConditionsControl
{
    /// <summary>
    /// Builds the formula parameters menu of one condition object: an item per parameter, whose
    /// formula is the parameter read from that object ("tournament.buyIn").
    /// </summary>
    public class FormulaMenuCreator
    {
        private readonly string objectName;
        private readonly string defaultCurrency;

        public FormulaMenuCreator(string objectName, string defaultCurrency)
        {
            this.objectName = objectName;
            this.defaultCurrency = defaultCurrency;
        }

        public ObservableCollection<IMenuItem> Create(IEnumerable<string> formulaParameters)
        {
            // A null list gives an empty menu rather than an exception, and the items keep the
            // order of the parameters. For example, object "player" and parameter "level" give the
            // caption "level" and the formula "player.level".
            return new ObservableCollection<IMenuItem>((formulaParameters ?? Enumerable.Empty<string>())
                .Select(parameter => (IMenuItem)new FormulaMenuItem(parameter, objectName + "." + parameter)));
        }

        /// <summary>
        /// The class is private, so items come only from Create, and they cannot change once built.
        /// </summary>
        private class FormulaMenuItem : IMenuItem
        {
            public FormulaMenuItem(string header, string formula)
            {
                Header = header;
                Formula = formula;
            }

            public string Header { get; }

            public string Formula { get; }
        }
    }
}
