using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments
{
    /// <summary>
    /// Screen of an adjustment: shows what is adjusted and its balance, takes the amount and a
    /// comment, and saves them through the subclass; a refused save shows the server's errors and
    /// keeps the screen open.
    /// </summary>
    internal abstract class BaseAdjustmentViewModel : AsyncSaveViewModel
    {
        private decimal amount;
        private string comment;

        /// <summary>
        /// The window title.
        /// </summary>
        public abstract string Caption { get; }

        /// <summary>
        /// The label of the balance.
        /// </summary>
        public abstract string BalanceText { get; }

        /// <summary>
        /// The label of the amount.
        /// </summary>
        public abstract string OperationCaption { get; }

        /// <summary>
        /// What is adjusted, as shown to the user.
        /// </summary>
        public abstract string Target { get; }

        /// <summary>
        /// The balance before the adjustment; empty when it is not known.
        /// </summary>
        public abstract string Balance { get; }

        /// <summary>
        /// The amount added; a negative amount takes money away.
        /// </summary>
        public decimal Amount
        {
            get => amount;
            set => SetPropertyValue(ref amount, value);
        }

        public string Comment
        {
            get => comment;
            set => SetPropertyValue(ref comment, value);
        }

        /// <summary>
        /// Sends the adjustment to the server.
        /// </summary>
        protected abstract Task<AsyncCallEventArgs> SaveAdjustment(decimal amount, string comment);

        protected override async Task Save()
        {
            var result = await SaveAdjustment(Amount, Comment?.Trim());
            if (!result.IsLoaded)
            {
                MessageHelper.ShowErrorMessage(result.LogicErrors.Count == 0
                    ? "The adjustment was not saved."
                    : string.Join("\n", result.LogicErrors.Select(error => error.Code)));
            }

            OnSave(result.IsLoaded);
        }

        /// <summary>
        /// The amount must not be zero and the comment must not be blank.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(Amount):
                    if (Amount == 0)
                        yield return new ValidationError("The amount can't be zero");
                    break;
                case nameof(Comment):
                    if (string.IsNullOrWhiteSpace(Comment))
                        yield return new ValidationError("Enter a comment");
                    break;
            }
        }
    }
}
