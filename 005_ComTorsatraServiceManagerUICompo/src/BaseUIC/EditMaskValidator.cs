/*
 * Checks editor text against a validity rule in one of two modes, chosen once in the constructor.
 * One mode is a regular expression built from the mask. The other is a numeric mask in the current
 * culture. Validate then applies whichever mode was set up.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.General;
using DevExpress.Data.Mask;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC
{
    public class EditMaskValidator
    {
        private readonly Regex regex;
        private readonly MaskManager maskManager;

        public EditMaskValidator(ValidityData validityData, bool allowNullInput)
        {
            if (validityData.RegEx)
            {
                // The mask is passed through ValidityData.AddBeginAndEndSymbols before compiling.
                // Singleline lets '.' match newlines too.
                regex = new Regex(ValidityData.AddBeginAndEndSymbols(validityData.RegExpMask), RegexOptions.Compiled | RegexOptions.Singleline);
            }
            else
            {
                maskManager = new NumericMaskManager(validityData.RegExpMask, CultureInfo.CurrentCulture, allowNullInput);
            }
        }

        public bool Validate(string text)
        {
            if (regex != null)
            {
                return regex.IsMatch(text);
            }
            
            if (maskManager != null)
            {
                // Text passes only if the mask manager accepts it unchanged: loaded as the initial
                // edit text and read back, it must equal the input exactly. Any change the mask
                // makes counts as invalid.
                maskManager.SetInitialEditText(text);
                return Equals(maskManager.GetCurrentEditText(), text);
            }
            
            throw new TorsatraException("regex or maskManager must be not null");
        }
    }
}
