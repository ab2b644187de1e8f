/*
 * Reflection helpers that test whether a type is summable, exactly DateTime, a BLDateTimeRange or
 * ImageData.
 */
using System;

using Com.Torsatra.ServiceManager.BaseUI;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    public static class TypeExtensions
    {
        /// <summary>
        /// True when the type implements any one of the three summable interfaces.
        /// </summary>
        public static bool IsSummable(this Type type) =>
            typeof(ISummableValue).IsAssignableFrom(type) ||
            typeof(ISummableValuesContainer).IsAssignableFrom(type) ||
            typeof(ISummableValueObject).IsAssignableFrom(type);

        /// <summary>
        /// Exact match only, so typeof(DateTime?) returns false.
        /// </summary>
        public static bool IsDateTime(this Type type) => type == typeof(DateTime);

        public static bool IsDateTimeRange(this Type type) => typeof(BLDateTimeRange).IsAssignableFrom(type);

        public static bool IsImageData(this Type type) => typeof(ImageData).IsAssignableFrom(type);
    }
}
