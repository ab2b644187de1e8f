using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.ExtendedConditionsControl
{
    /// <summary>
    /// A condition row of an extended conditions list: the condition text and the data edited
    /// with it (e.g. the points table applied when the condition holds).
    /// </summary>
    public class ExtendedCondition : BaseViewModel
    {
        private string condition;

        public ExtendedCondition(string condition, BaseViewModel data)
        {
            this.condition = condition;
            Data = data;
        }

        public string Condition
        {
            get => condition;
            set => SetPropertyValue(ref condition, value);
        }

        public BaseViewModel Data { get; }
    }
}
