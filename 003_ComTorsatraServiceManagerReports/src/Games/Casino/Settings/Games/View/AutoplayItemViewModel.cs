using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.View
{
    /// <summary>
    /// The autoplay spin counts a player can choose, edited as a list separated by commas.
    /// </summary>
    public class AutoplayItemViewModel : BaseViewModel
    {
        private string values;
        private bool isReadOnly;

        public AutoplayItemViewModel()
        {
            values = string.Empty;
        }

        public AutoplayItemViewModel(IEnumerable<int> values)
        {
            this.values = string.Join(", ", values);
        }

        public string Values
        {
            get => values;
            set => SetPropertyValue(ref values, value);
        }

        public bool IsReadOnly
        {
            get => isReadOnly;
            set => SetPropertyValue(ref isReadOnly, value);
        }

        /// <summary>
        /// The whole numbers of the list in their order; text that is not a number is left out.
        /// </summary>
        public IReadOnlyList<int> GetValues()
        {
            return Split(values)
                .Select(text => int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? (int?)number : null)
                .Where(number => number != null)
                .Select(number => number.Value)
                .ToList();
        }

        internal static IEnumerable<string> Split(string text)
        {
            return (text ?? string.Empty).Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
