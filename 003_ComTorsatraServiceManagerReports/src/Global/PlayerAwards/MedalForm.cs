/*
 * Windows Forms dialog that edits a medal through a `MedalBean`. The constructor lays out a
 * two-column table, fills the language and type lists from the bean, wires the controls and
 * registers the bean's load and save callbacks, which are routed through `OnUi`. One pair of text
 * boxes serves every language. `ShowLanguage` and `KeepLanguage` swap their contents in and out of
 * `bean.LocalizedInfos`, using `shownLanguage` to know which language the boxes currently hold.
 * Saving copies every value into the bean and keeps Save disabled until the bean reports back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    /// <summary>
    /// The create and edit form of a medal: a name and description per language, the images, the
    /// weight, the type and whether it is active. Save (for an edited medal, once it is loaded)
    /// hands the values to the bean's Save and closes once the server has the medal.
    /// </summary>
    class MedalForm : Form
    {
        private readonly MedalBean bean;
        private readonly ComboBox language = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly TextBox name = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox description = new TextBox { Dock = DockStyle.Fill, Multiline = true, Height = 60 };
        /// <summary>
        /// The weight range is ±100,000,000, and `ShowBean` clamps the bean's weight into it.
        /// </summary>
        private readonly NumericUpDown weight = new NumericUpDown { Minimum = -100000000, Maximum = 100000000, Dock = DockStyle.Fill };
        private readonly ComboBox type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly CheckBox active = new CheckBox { Text = "Active", Dock = DockStyle.Fill };
        private readonly PictureBox smallImage = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, Height = 48, Dock = DockStyle.Fill };
        private readonly PictureBox bigImage = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, Height = 96, Dock = DockStyle.Fill };
        private readonly Button loadSmallImage = new Button { Text = "Small image..." };
        private readonly Button loadBigImage = new Button { Text = "Big image..." };
        private readonly Button save = new Button { Text = "Save" };
        private readonly Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        /// <summary>
        /// Holds the language whose text the name and description boxes currently show. While it is
        /// null, `KeepLanguage` stores nothing.
        /// </summary>
        private LanguageCode shownLanguage;

        public MedalForm(MedalBean bean)
        {
            this.bean = bean;
            Width = 460;
            Height = 520;
            StartPosition = FormStartPosition.CenterScreen;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddRow(layout, "Language", language);
            AddRow(layout, "Name", name);
            AddRow(layout, "Description", description);
            AddRow(layout, "Weight", weight);
            AddRow(layout, "Type", type);
            AddRow(layout, string.Empty, active);
            AddRow(layout, loadSmallImage, smallImage);
            AddRow(layout, loadBigImage, bigImage);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(save);
            Controls.Add(layout);
            Controls.Add(buttons);
            AcceptButton = save;
            CancelButton = cancel;

            // The items are boxed `LanguageCode` objects, so `SelectedItem` casts straight back.
            // Null languages give an empty list.
            language.Items.AddRange((bean.Languages ?? new Language[0]).Select(l => (object)l.Code).ToArray());
            type.DisplayMember = "Value";
            type.ValueMember = "Key";
            // Each item is a key and value pair, and `ValueMember` is `Key`, so `SelectedValue` is
            // the type's `BLBaseGUID` while the value text is shown.
            type.DataSource = (bean.MedalTypes ?? new Dictionary<BLBaseGUID, string>()).ToList();

            // Changing the language first stores the text typed for the previous one.
            language.SelectedIndexChanged += (sender, e) => ShowLanguage((LanguageCode)language.SelectedItem);
            // The big image button is disabled while the selected type equals `bean.IconType`.
            type.SelectedIndexChanged += (sender, e) => loadBigImage.Enabled = !Equals(type.SelectedValue, bean.IconType);
            loadSmallImage.Click += (sender, e) => LoadImage(smallImage, bytes => bean.SmallImage = bytes);
            loadBigImage.Click += (sender, e) => LoadImage(bigImage, bytes => bean.BigImage = bytes);
            save.Click += OnSave;
            cancel.Click += (sender, e) => Close();
            // The bean may report from another thread, so both callbacks go through `OnUi`.
            bean.OnLoadCompleted = loaded => OnUi(() => OnLoadCompleted(loaded));
            bean.OnSaveCompleted = saved => OnUi(() => OnSaveCompleted(saved));
            // An edited medal is saved only once it has come from the server.
            save.Enabled = bean.OperationType != OperationType.Edit;

            // Shows the bean's current values. For an edited medal `OnLoadCompleted` shows them
            // again once they arrive.
            ShowBean();
        }

        /// <summary>
        /// The label is either a control, such as the image buttons, or a string that becomes a
        /// `Label`. Any other object makes the string cast throw.
        /// </summary>
        private static void AddRow(TableLayoutPanel layout, object label, Control control)
        {
            layout.Controls.Add(label as Control ?? new Label { Text = (string)label, AutoSize = true });
            layout.Controls.Add(control);
        }

        /// <summary>
        /// Shows what the bean holds, in the server's default language.
        /// </summary>
        private void ShowBean()
        {
            // This clamp keeps `NumericUpDown` from throwing. For example, a weight of 200,000,000
            // shows as 100,000,000 and would be saved as that.
            weight.Value = Math.Max(weight.Minimum, Math.Min(weight.Maximum, bean.Weight));
            active.Checked = bean.Activate;
            // A null type leaves the combo box on whatever item the data binding selected.
            if (bean.SelectedType != null)
            {
                type.SelectedValue = bean.SelectedType;
            }
            smallImage.Image = ToImage(bean.SmallImage);
            bigImage.Image = ToImage(bean.BigImage);
            // Clearing this first keeps the boxes' stale text from being stored over freshly
            // loaded data when the bean is shown again after loading.
            shownLanguage = null;
            // Falls back to the first listed language. With no languages listed, the cast gives
            // null and the boxes are emptied.
            var code = bean.DefaultLanguageCode ?? (LanguageCode)language.Items.Cast<object>().FirstOrDefault();
            // Setting `SelectedItem` fires `ShowLanguage` only when the selection changes. The
            // explicit call below covers an unchanged selection and a code that is not in the
            // list.
            if (code != null && language.Items.Contains(code))
            {
                language.SelectedItem = code;
            }
            ShowLanguage(code);
        }

        /// <summary>
        /// Keeps the name and description typed for the language shown, then shows those of code.
        /// </summary>
        private void ShowLanguage(LanguageCode code)
        {
            KeepLanguage();
            shownLanguage = code;
            MedalBean.LocalizedInfo info = null;
            if (code != null)
            {
                // A missing entry or a null dictionary leaves `info` null, so both boxes show
                // empty text.
                bean.LocalizedInfos?.TryGetValue(code, out info);
            }
            name.Text = info?.Name ?? string.Empty;
            description.Text = info?.Desciption ?? string.Empty;
        }

        private void KeepLanguage()
        {
            if (shownLanguage == null || bean.LocalizedInfos == null)
            {
                return;
            }
            // Each language that was shown gets an entry, even with both texts empty. The entry
            // replaces any earlier one.
            bean.LocalizedInfos[shownLanguage] = new MedalBean.LocalizedInfo(name.Text, description.Text);
        }

        private void LoadImage(PictureBox box, Action<byte[]> keep)
        {
            // The whole file is read into memory. The bytes go to the bean before the preview is
            // shown.
            using (var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                var bytes = File.ReadAllBytes(dialog.FileName);
                keep(bytes);
                box.Image = ToImage(bytes);
            }
        }

        /// <summary>
        /// The boxes' text is stored under the shown language first, so the last edit is saved. If
        /// no type is selected, `SelectedType` becomes null. Save stays disabled until
        /// `OnSaveCompleted`.
        /// </summary>
        private void OnSave(object sender, EventArgs e)
        {
            KeepLanguage();
            bean.Weight = (int)weight.Value;
            bean.Activate = active.Checked;
            bean.SelectedType = type.SelectedValue as BLBaseGUID;
            save.Enabled = false;
            bean.Save();
        }

        /// <summary>
        /// A failed load closes the form. A successful one shows the loaded values and only then
        /// enables Save.
        /// </summary>
        private void OnLoadCompleted(bool loaded)
        {
            if (!loaded)
            {
                Close();
                return;
            }
            ShowBean();
            save.Enabled = true;
        }

        /// <summary>
        /// A failed save leaves the form open and re-enables Save, so the user can try again.
        /// </summary>
        private void OnSaveCompleted(bool saved)
        {
            if (saved)
            {
                Close();
                return;
            }
            save.Enabled = true;
        }

        /// <summary>
        /// A callback that arrives after the form is disposed is dropped. From another thread,
        /// `BeginInvoke` queues the action on the UI thread without waiting for it.
        /// </summary>
        private void OnUi(Action action)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private static Image ToImage(byte[] bytes)
        {
            // The stream is left open because `Image.FromStream` needs it for as long as the image
            // is used.
            return bytes == null ? null : Image.FromStream(new MemoryStream(bytes));
        }
    }
}
