/*
 * Runs the dialog that asks the server to add a number of aliases to one promotional code. Save
 * calls the repository with the entered count. On success it sends an AliasesAddedMessage, so
 * other view models can react without holding a reference to this one, and then reports the result
 * through OnSave. ValidateProperty keeps the count positive.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.Aliases
{
    /// <summary>
    /// Adds a number of new aliases to a code; the number added is announced through the messenger.
    /// </summary>
    internal class AddAliasesViewModel : AsyncValidateSaveViewModel
    {
        private readonly BLPromoCode promoCode;

        private readonly PromoCodeRepository repository;

        private readonly IMessenger messenger;

        public AddAliasesViewModel(BLPromoCode promoCode, PromoCodeRepository repository, IMessenger messenger)
        {
            this.promoCode = promoCode;
            this.repository = repository;
            this.messenger = messenger;
        }

        public string Title => $"Add aliases to {promoCode.Name}";

        /// <summary>
        /// Starts at 100, so the dialog opens with that count filled in.
        /// </summary>
        private int count = 100;

        public int Count
        {
            get => count;
            set => SetPropertyValue(ref count, value);
        }

        protected override async Task Save()
        {
            // The code is identified by its Guid; the server makes the aliases, and the objects it
            // returns are not read here.
            var result = await repository.AddAliases(promoCode.Guid, Count);
            if (result.IsLoaded)
            {
                // Sent only on success and before OnSave, so listeners are updated before the
                // dialog reacts to the save.
                messenger.Send(new AliasesAddedMessage(Count));
            }

            // Called on failure too, with false, so the base class always learns how the save
            // ended.
            OnSave(result.IsLoaded);
            // Logic errors are shown whether or not the call loaded.
            if (result.LogicErrors.Any())
            {
                GUIUtils.ShowLogicErrorMessages(result.LogicErrors);
            }
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // Zero and negative counts both fail, for example 0 or -5; any other property gives no
            // errors here.
            if (propertyName == nameof(Count) && Count <= 0)
            {
                yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE, false);
            }
        }
    }
}
