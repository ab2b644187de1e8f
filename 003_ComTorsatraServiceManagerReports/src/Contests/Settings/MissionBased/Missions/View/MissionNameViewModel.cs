using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View
{
    /// <summary>
    /// A mission's name in one language, as the mission window edits it; a blank name is not kept.
    /// </summary>
    internal class MissionNameViewModel : BaseViewModel
    {
        private string name;

        public MissionNameViewModel(Language language)
        {
            Language = language;
        }

        public Language Language { get; }

        public string Name
        {
            get => name;
            set => SetPropertyValue(ref name, value);
        }
    }
}
