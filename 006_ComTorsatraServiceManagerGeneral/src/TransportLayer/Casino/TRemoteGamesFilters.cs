using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The remote games list's filter: the games whose name contains the given text (all when
    /// none is given).
    /// </summary>
    [Serializable]
    public class TRemoteGamesListFilter : TBaseFilter
    {
        public string gameName;
    }

    /// <summary>
    /// The chat advertisements list's filter: the advertisements whose text contains the given
    /// text (all when none is given).
    /// </summary>
    [Serializable]
    public class TAdvertisementsListFilter : TBaseFilter
    {
        public string text;
    }
}
