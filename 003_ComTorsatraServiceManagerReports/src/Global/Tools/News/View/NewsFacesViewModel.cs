/*
 * Multi-select view model, keyed by string, for the sites a news item is shown on. It adds one
 * validation rule that reports an error when no site is selected.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedMultiSelectorControl;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.View
{
    internal class NewsFacesViewModel : GroupedMultiSelectViewModel<string>
    {
        /// <summary>
        /// Errors are yielded lazily. Any property other than SelectedKeys, and a non-empty
        /// selection, give an empty sequence.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(SelectedKeys) && !SelectedKeys.Any())
            {
                yield return new ValidationError(Resources.SITES_LIST_MUST_BE_NOT_EMPTY, false);
            }
        }
    }
}
