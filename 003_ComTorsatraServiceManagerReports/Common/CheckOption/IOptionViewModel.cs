using System.Windows.Input;

namespace Com.Torsatra.ServiceManager.Reports.Common.CheckOption
{
    /// <summary>
    /// An option of an editor shown as a check box with its own fields: checked, shown and enabled
    /// as its rules say.
    /// </summary>
    public interface IOptionViewModel
    {
        string OptionCaption { get; }

        bool OptionChecked { get; set; }

        bool OptionEnabled { get; }

        bool OptionVisible { get; }

        ICommand CheckOptionCommand { get; }

        ICommand UnCheckOptionCommand { get; }

        ICommand OpenDocLinkCommand { get; }
    }
}
