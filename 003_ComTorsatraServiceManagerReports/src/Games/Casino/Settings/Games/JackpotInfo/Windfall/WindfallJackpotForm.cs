/*
 * Builds a two-column window of captioned rows for a windfall jackpot and exposes every control as
 * a public property, so outside code fills the values, enables Save and handles its clicks. The
 * form itself only wires Close and the amount mask. Rows appear in the order AddRow is called.
 * RunOnForm lets callers on other threads reach the controls, and it skips the call once the form
 * is gone.
 */
using System;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;

/// <summary>
/// The window of a windfall jackpot: its name, currency and current amount, a comment for the
/// change, and a link to its poker windfall settings. WindfallJackpotPresenter fills it.
/// </summary>
internal class WindfallJackpotForm : BaseForm
{
    private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };

    public WindfallJackpotForm()
    {
        Text = "Windfall jackpot";
        AddRow("Jackpot name", NameLabel);
        AddRow("Currency", CurrencyLabel);
        AddRow("Current amount", CurrentAmountTextEdit);
        AddRow("Comment", CommentMemoEdit);
        AddRow(string.Empty, EditSettingsButton);
        // CausesValidation is false on the button bar and on Close, so leaving the amount field
        // for Close does not trigger its validation.
        var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35, CausesValidation = false };
        buttons.Controls.Add(CloseButton);
        buttons.Controls.Add(SaveButton);
        Controls.Add(table);
        Controls.Add(buttons);
        CloseButton.Click += (sender, args) => Close();
        // Restricts the amount editor to the currency mask, so typed text follows that format.
        DevExpressControlHelper.SetTextEditMask(CurrentAmountTextEdit, LocalValidityMasks.Currency);
    }

    public LabelControl NameLabel { get; } = new LabelControl();

    public LabelControl CurrencyLabel { get; } = new LabelControl();

    public TextEdit CurrentAmountTextEdit { get; } = new TextEdit();

    public MemoEdit CommentMemoEdit { get; } = new MemoEdit();

    public SimpleButton EditSettingsButton { get; } = new SimpleButton { Text = "Edit windfall settings" };

    /// <summary>
    /// Starts disabled, and nothing in this form enables it.
    /// </summary>
    public SimpleButton SaveButton { get; } = new SimpleButton { Text = "Save", Enabled = false };

    public SimpleButton CloseButton { get; } = new SimpleButton { Text = "Close", CausesValidation = false };

    /// <summary>
    /// Runs code on the form's thread.
    /// </summary>
    public void RunOnForm(Action action)
    {
        // Control.Invoke throws when the form has no handle, so a callback that arrives before the
        // form is shown or after it is disposed is dropped instead.
        if (IsDisposed || !IsHandleCreated)
        {
            return;
        }

        Invoke(new MethodInvoker(action));
    }

    private void AddRow(string caption, Control control)
    {
        // The post-increment returns the old count as the new row's index. The first call fills
        // row 0 and leaves RowCount at 1.
        var row = table.RowCount++;
        table.Controls.Add(new Label { Text = caption, AutoSize = true }, 0, row);
        table.Controls.Add(control, 1, row);
    }
}
