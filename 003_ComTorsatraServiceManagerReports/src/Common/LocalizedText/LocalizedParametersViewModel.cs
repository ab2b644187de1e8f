using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.LocalizedText
{
    /// <summary>
    /// One language's name and text of a setting whose name is required in at least one language:
    /// the owner sets HasName over all rows when any name changes.
    /// </summary>
    public class LocalizedParametersViewModel : LocalizedTextViewModel
    {
        private bool hasName;

        public LocalizedParametersViewModel(Language language) : base(language)
        {
        }

        /// <summary>
        /// Called when this row's name changes, so the owner can recompute HasName for all rows.
        /// </summary>
        public Action NameChanged { get; set; }

        /// <summary>
        /// Whether some language (not necessarily this one) has a name.
        /// </summary>
        public bool HasName
        {
            get => hasName;
            set => SetPropertyValue(ref hasName, value);
        }

        /// <summary>
        /// A name in any one language satisfies every row, so all rows are revalidated together and
        /// their name errors appear and clear at once.
        /// </summary>
        public static void ValidateNames(IReadOnlyCollection<LocalizedParametersViewModel> rows)
        {
            var hasName = rows.Any(model => !string.IsNullOrEmpty(model.Name?.Trim()));
            foreach (var model in rows)
            {
                model.HasName = hasName;
                model.Validate(nameof(model.Name));
            }
        }

        protected override void OnNameChanged()
        {
            NameChanged?.Invoke();
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(Name) && !HasName)
            {
                yield return new ValidationError("Enter the name in at least one language");
            }
        }
    }
}
