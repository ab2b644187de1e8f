/*
 * Dialog that shows a contest jackpot's settings and lets the user change its current amount. All
 * data and actions come through the EditContestJackpotBean passed in. Adjust writes the new amount
 * into the bean's jackpot, locks editing and invokes the bean's Save. AfterSave, registered on the
 * same bean, then either closes the form or restores the old amount and unlocks it. Adjust is
 * enabled only while the edited amount differs from the jackpot's stored amount.
 */
using DevExpress.XtraEditors;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using System;
using System.Windows.Forms;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Contest
{
    partial class EditContestJackpotForm : BaseForm
    {
        private readonly EditContestJackpotBean bean;

        private Money previousAmount;


        public EditContestJackpotForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registering AfterSave replaces any handler already on the bean. The currency mask is
        /// applied to the amount editor before the form loads.
        /// </summary>
        public EditContestJackpotForm(EditContestJackpotBean bean) : this()
        {
            this.bean = bean;
            bean.AfterSave = AfterSave;

            DevExpressControlHelper.SetTextEditMask(this.currentAmountTextEdit, bean.CurrencyMask);
        }

        #region Private

        /// <summary>
        /// The getter returns the stored amount if the editor holds null or any type other than decimal.
        /// </summary>
        private decimal CurrentAmount
        {
            get => currentAmountTextEdit.EditValue is decimal amount ? amount : bean.Jackpot.CurrentAmount.Value;
            set => currentAmountTextEdit.EditValue = value;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Fills the labels from the bean. For example, PotPart 100 and Fee 1 give "For every 100
        /// of pot pay 1 jackpot fee", with numbers formatted by the bean's FormatProvider.
        /// </summary>
        private void EditContestJackpotForm_Load(object sender, EventArgs e)
        {
            this.Text = string.Format("Contest Jackpot \"{0}\"", bean.Jackpot.Name);

            nameLabelControl.Text     = bean.Jackpot.Name;
            currencyLabelControl.Text = bean.CurrencyName;

            feeLabelControl.Text      = string.Format(bean.FormatProvider, "For every {0} of pot pay {1} jackpot fee", bean.Jackpot.Settings.PotPart, bean.Jackpot.Settings.Fee);
            maxFeeLabelControl.Text   = bean.Jackpot.Settings.MaxFee.ToString(bean.FormatProvider);

            CurrentAmount             = bean.Jackpot.CurrentAmount.Value;
            currentAmountCurrencyLabelControl.Text = bean.CurrencyCode;
        }

        /// <summary>
        /// The form closes right after handing off to the contest settings editor.
        /// </summary>
        private void editHyperLinkEdit_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            bean.EditContestSetting?.Invoke();
            this.Close();
        }

        /// <summary>
        /// previousAmount keeps the amount from before the change, because the new Money replaces
        /// it in the shared jackpot before the save result is known.
        /// </summary>
        private void adjustButton_Click(object sender, EventArgs e)
        {
            var jackpot = bean.Jackpot;
            previousAmount = jackpot.CurrentAmount;
            jackpot.CurrentAmount = new Money(CurrentAmount, jackpot.MoneyType, false);
            bean.Comment = commentMemoEdit.Text;
            // Editing is locked before the save starts, whose answer may come back at once.
            // AfterSave closes the form on success or unlocks it on failure.
            SetEditEnabled(false);
            bean.Save?.Invoke();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// On failure the jackpot's amount is restored first, even if the form is already gone. UI
        /// work is then marshalled through Invoke, but only while the window handle exists. On
        /// failure, the editor keeps the typed value and the stored amount is back to its old
        /// value, so Adjust is enabled again.
        /// </summary>
        private void AfterSave(bool isLoaded)
        {
            if (!isLoaded)
            {
                bean.Jackpot.CurrentAmount = previousAmount;
            }

            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }

            this.Invoke(new MethodInvoker(() =>
            {
                if (isLoaded)
                {
                    this.Close();
                }
                else
                {
                    SetEditEnabled(true);
                }
            }));
        }


        private void currentAmountTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            SetAdjustEnabled(true);
        }

        private void SetEditEnabled(bool enabled)
        {
            this.currentAmountTextEdit.Enabled = enabled;

            SetAdjustEnabled(enabled);
        }

        /// <summary>
        /// For example, stored 500 and editor 500 leave Adjust disabled, while editor 520 enables
        /// it, provided enabled is true.
        /// </summary>
        private void SetAdjustEnabled(bool enabled)
        {
            this.adjustButton.Enabled = enabled && this.CurrentAmount != bean.Jackpot.CurrentAmount.Value;
        }

        #endregion
    }
}
