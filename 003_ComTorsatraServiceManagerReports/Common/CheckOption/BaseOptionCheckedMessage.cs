namespace Com.Torsatra.ServiceManager.Reports.Common.CheckOption
{
    /// <summary>
    /// Tells the other options of an editor that an option was checked or unchecked.
    /// </summary>
    public class BaseOptionCheckedMessage
    {
        public BaseOptionCheckedMessage(bool optionChecked)
        {
            OptionChecked = optionChecked;
        }

        public bool OptionChecked { get; }
    }
}
