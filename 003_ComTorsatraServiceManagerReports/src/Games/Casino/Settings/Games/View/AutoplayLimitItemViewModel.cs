using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View
{
    /// <summary>
    /// An autoplay limit: the amounts a player can choose, edited as a list separated by commas,
    /// and whether a player must choose one.
    /// </summary>
    public class AutoplayLimitItemViewModel : BaseViewModel
    {
        private string values;
        private bool required;
        private bool isReadOnly;

        public AutoplayLimitItemViewModel()
        {
            values = string.Empty;
        }

        public AutoplayLimitItemViewModel(CasinoAutoplayLimit limit)
        {
            values = string.Join(", ", limit.Values.Select(value => value.ToString(CultureInfo.InvariantCulture)));
            required = limit.Required;
        }

        public string Values
        {
            get => values;
            set => SetPropertyValue(ref values, value);
        }

        public bool Required
        {
            get => required;
            set => SetPropertyValue(ref required, value);
        }

        public bool IsReadOnly
        {
            get => isReadOnly;
            set => SetPropertyValue(ref isReadOnly, value);
        }

        /// <summary>
        /// The limit with the numbers of the list in their order; text that is not a number is
        /// left out.
        /// </summary>
        public CasinoAutoplayLimit GetLimit()
        {
            IReadOnlyList<decimal> amounts = AutoplayItemViewModel.Split(values)
                .Select(text => decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var number) ? (decimal?)number : null)
                .Where(number => number != null)
                .Select(number => number.Value)
                .ToList();
            return new CasinoAutoplayLimit(amounts, required);
        }
    }
}
