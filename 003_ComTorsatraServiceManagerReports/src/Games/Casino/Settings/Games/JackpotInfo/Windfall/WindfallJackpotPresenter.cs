using System;
using System.Globalization;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;

/// <summary>
/// Joins the windfall jackpot window to its bean: shows the jackpot once it is loaded, saves the
/// new current amount with the comment, opens the poker windfall settings, and closes the window
/// after a save.
/// </summary>
internal class WindfallJackpotPresenter
{
    private readonly WindfallJackpotForm form;
    private readonly WindfallJackpotBean bean;

    public WindfallJackpotPresenter(WindfallJackpotForm form, WindfallJackpotBean bean)
    {
        this.form = form;
        this.bean = bean;
        bean.OnLoad = OnLoad;
        bean.OnSave = OnSave;
        form.SaveButton.Click += (sender, args) => Save();
        form.EditSettingsButton.Click += (sender, args) => bean.EditPokerWindfallSettings?.Invoke();
    }

    public void Show()
    {
        form.Show();
    }

    /// <summary>
    /// Takes the typed amount and comment into the jackpot and asks the bean to save it.
    /// </summary>
    public void Save()
    {
        bean.WindfallJackpot.CurrentAmount = decimal.TryParse(form.CurrentAmountTextEdit.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var amount)
            ? amount
            : bean.WindfallJackpot.CurrentAmount;
        bean.Comment = form.CommentMemoEdit.Text;
        form.SaveButton.Enabled = false;
        bean.Save?.Invoke();
    }

    private void OnLoad(bool loaded)
    {
        form.RunOnForm(() =>
        {
            if (!loaded)
            {
                form.Close();
                return;
            }

            var jackpot = bean.WindfallJackpot;
            form.Text = string.Format("Windfall jackpot \"{0}\"", jackpot.Name);
            form.NameLabel.Text = jackpot.Name;
            form.CurrencyLabel.Text = bean.CurrencyCodes.TryGetValue(jackpot.WalletId, out var code) ? code : string.Empty;
            form.CurrentAmountTextEdit.EditValue = jackpot.CurrentAmount;
            form.EditSettingsButton.Text = bean.WindfallSettingsEdited ? "Edit windfall settings" : "View windfall settings";
            form.SaveButton.Enabled = true;
        });
    }

    private void OnSave(bool saved)
    {
        form.RunOnForm(() =>
        {
            if (saved)
            {
                form.Close();
            }
            else
            {
                form.SaveButton.Enabled = true;
            }
        });
    }
}
