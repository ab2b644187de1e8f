namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// The input mask of an editable property: a regular expression or a numeric mask.
    /// </summary>
    public class ValidityData
    {
        public ValidityData(string regExpMask, bool regEx)
        {
            RegExpMask = regExpMask;
            RegEx = regEx;
        }

        /// <summary>
        /// The mask text.
        /// </summary>
        public string RegExpMask { get; }

        /// <summary>
        /// True when the mask is a regular expression, false for a numeric mask.
        /// </summary>
        public bool RegEx { get; }

        /// <summary>
        /// Anchors the expression to the whole text: "[0-9]+" gives "^(?:[0-9]+)$".
        /// </summary>
        public static string AddBeginAndEndSymbols(string regExpMask)
        {
            return "^(?:" + regExpMask + ")$";
        }
    }
}
