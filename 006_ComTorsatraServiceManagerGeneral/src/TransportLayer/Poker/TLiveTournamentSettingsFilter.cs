using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The request of the live tournament settings list: a name mask and the chosen statuses (none:
    /// all). Its rows are TBaseTournamentSettingListItem.
    /// </summary>
    [Serializable]
    public class TLiveTournamentSettingsFilter : TSitNGoSettingsFilter
    {
    }
}
