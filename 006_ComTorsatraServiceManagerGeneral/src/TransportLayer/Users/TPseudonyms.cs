using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A pseudonym anonymous players get: its text, its image and the date it was loaded.
    /// </summary>
    [Serializable]
    public class TPseudonym : TIdentifiableTransportObject
    {
        public DateTime? date;

        public string pseudonym;

        public TFileStorageItem image;
    }

    /// <summary>
    /// The pseudonyms' config: the pseudonyms loaded before the horizon are removed.
    /// </summary>
    [Serializable]
    public class TPseudonymConfig : TBaseTransportObject
    {
        public DateTime? horizon;
    }

    /// <summary>
    /// The pseudonyms report's filter: the loading date and a pseudonym mask.
    /// </summary>
    [Serializable]
    public class TPseudonymsFilter : TBaseFilter
    {
        public TDateTimeRange date;

        public string pseudonym;
    }
}
