namespace Com.Torsatra.ServiceManager.Reports.Common.UploadFilter
{
    /// <summary>
    /// The player value an upload filter field filters on.
    /// </summary>
    public enum QueryFilterTypeKey
    {
        HistoryGamerLogin,

        HistoryGamerNickname,

        HistoryGamerShortId,

        PlayerLogin,

        PlayerNickname,

        PlayerShortId
    }
}
