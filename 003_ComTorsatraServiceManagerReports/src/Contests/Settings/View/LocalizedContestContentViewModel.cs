/*
 * Holds one language's contest name and description. Setting a name marks the content as filled
 * when the name is not empty, and the description lives in the wrapped HTML editor view model
 * rather than in a field here.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Html;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View
{
    internal class LocalizedContestContentViewModel : LocalizedContentViewModel
    {
        string? name;

        public LocalizedContestContentViewModel(HtmlTextViewModel descriptionViewModel)
        {
            DescriptionViewModel = descriptionViewModel;
        }

        public HtmlTextViewModel DescriptionViewModel { get; }

        public string? Name
        {
            get => name;
            set
            {
                if (SetPropertyValue(ref name, value))
                {
                    IsFilled = !string.IsNullOrEmpty(value);
                }
            }
        }

        public string? Description
        {
            get => DescriptionViewModel.TextWithHtmlEditorMode;
            // A null value is passed on to the editor unchanged through the null-forgiving
            // operator.
            set => DescriptionViewModel.TextWithHtmlEditorMode = value!;
        }
    }
}
