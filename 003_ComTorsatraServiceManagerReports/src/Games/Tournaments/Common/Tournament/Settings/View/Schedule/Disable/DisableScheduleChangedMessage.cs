namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Disable
{
    /// <summary>
    /// Sent when the settings that end a schedule change, and whether they are valid.
    /// </summary>
    internal class DisableScheduleChangedMessage
    {
        public DisableScheduleChangedMessage(bool isValid)
        {
            IsValid = isValid;
        }

        public bool IsValid { get; }
    }
}
