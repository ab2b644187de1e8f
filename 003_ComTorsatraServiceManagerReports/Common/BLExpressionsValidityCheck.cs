using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The mask (a regular expression) the server checks the values of one kind of field with,
    /// e.g. emails or phone numbers.
    /// </summary>
    public class BLExpressionsValidityCheck
    {
        public BLExpressionsValidityCheck(string key, string regExpMask)
        {
            Key = key;
            RegExpMask = regExpMask;
        }

        /// <summary>
        /// The kind of field, an EditMaskKeys name.
        /// </summary>
        public string Key { get; }

        /// <summary>
        /// The mask; null for a field the server does not check.
        /// </summary>
        public string RegExpMask { get; }

        /// <summary>
        /// The check of the kind of field among the server's; one without a mask when it has none.
        /// </summary>
        public static BLExpressionsValidityCheck GetValidityData(EditMaskKeys key, IEnumerable<BLExpressionsValidityCheck> checks)
        {
            return checks?.FirstOrDefault(check => check.Key == key.ToString()) ?? new BLExpressionsValidityCheck(key.ToString(), null);
        }
    }
}
