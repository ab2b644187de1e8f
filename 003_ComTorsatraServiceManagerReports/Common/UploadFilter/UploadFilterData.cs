using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Text;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Common.UploadFilter
{
    /// <summary>
    /// A filter field on a player value that takes either one typed value or a list of values
    /// uploaded from a file; an uploaded list replaces the typed value.
    /// </summary>
    [Serializable]
    public class UploadFilterData<T> : ITextValue
    {
        private List<T> uploaded;

        public UploadFilterData(QueryFilterTypeKey key)
        {
            Key = key;
        }

        /// <summary>
        /// Which player value the field filters on.
        /// </summary>
        public QueryFilterTypeKey Key { get; }

        /// <summary>
        /// The typed value; default for none.
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        /// The uploaded values; null when none is uploaded.
        /// </summary>
        public IReadOnlyList<T> Uploaded => uploaded;

        public bool IsUploaded => uploaded != null;

        /// <summary>
        /// Takes the list in place of the typed value; an empty list clears the upload.
        /// </summary>
        public void Upload(IEnumerable<T> values)
        {
            var list = values?.Where(value => value != null).Distinct().ToList();
            uploaded = list == null || list.Count == 0 ? null : list;
            Value = default;
        }

        string ITextValue.Text
        {
            get => Value?.ToString();
            set => Value = (T)TypeHelper.ChangeType(string.IsNullOrWhiteSpace(value) ? null : value, typeof(T));
        }

        public override string ToString()
        {
            return IsUploaded ? $"{uploaded.Count} uploaded" : Value?.ToString() ?? string.Empty;
        }
    }
}
