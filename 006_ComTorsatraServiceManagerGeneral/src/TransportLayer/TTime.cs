using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A time zone by its tzdb id.
    /// </summary>
    [Serializable]
    public class TTimezone : TBaseTransportObject
    {
        public string id;
    }

    /// <summary>
    /// A time of day without a zone.
    /// </summary>
    [Serializable]
    public class TLocalTime : TBaseTransportObject
    {
        public sbyte hour;

        public sbyte minute;

        public sbyte second;

        public int nano;
    }

    /// <summary>
    /// A date and time of day without a zone.
    /// </summary>
    [Serializable]
    public class TLocalDateTime : TBaseTransportObject
    {
        public int year;

        public short month;

        public short day;

        public sbyte hour;

        public sbyte minute;

        public sbyte second;

        public int nano;
    }

    /// <summary>
    /// A moment as the server sends it.
    /// </summary>
    [Serializable]
    public class TDateTime : TBaseTransportObject
    {
        public DateTime value;
    }
}
