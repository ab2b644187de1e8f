/*
 * Edits the whole list of chat advertisements held by an AdvertisementsBean: the list on the left,
 * the selected item's fields on the right. The form registers its OnLoad, OnLoadImages and OnSave
 * callbacks on the bean and drives the bean through its Save and LoadImages delegates. Each
 * callback is run on the form's thread through Invoke. Edits stay in the controls until Keep
 * copies them into the shown advertisement, which happens before the selection changes and before
 * saving. Save starts disabled, is enabled by a successful load, and is disabled again while a
 * save is pending.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements
{
    /// <summary>
    /// The list of chat advertisements: each one's text, link, sites, state and image. A new one
    /// is added in Create mode; in Edit mode the chosen one is selected. Images are loaded when an
    /// advertisement is selected; Save sends the whole list.
    /// </summary>
    internal class AdvertisementsForm : BaseForm
    {
        private readonly AdvertisementsBean bean;
        private readonly ListBox advertisementsListBox = new ListBox { Dock = DockStyle.Left, Width = 200 };
        private readonly TextEdit textEdit = new TextEdit();
        private readonly TextEdit urlEdit = new TextEdit();
        private readonly CheckedListBox facesListBox = new CheckedListBox { Height = 80 };
        private readonly CheckBox enabledCheckBox = new CheckBox { Text = "Enabled" };
        private readonly PictureBox imageBox = new PictureBox { Size = new Size(200, 80), SizeMode = PictureBoxSizeMode.Zoom };
        private readonly SimpleButton loadImageButton = new SimpleButton { Text = "Image..." };
        private readonly SimpleButton addButton = new SimpleButton { Text = "Add" };
        private readonly SimpleButton removeButton = new SimpleButton { Text = "Remove" };
        private readonly SimpleButton saveButton = new SimpleButton { Text = "Save", Enabled = false };
        private readonly SimpleButton closeButton = new SimpleButton { Text = "Close" };
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
        /// <summary>
        /// The advertisement whose values are in the controls and the one Keep writes to. It is
        /// null when nothing is selected.
        /// </summary>
        private BLAdvertisementEditable shown;

        public AdvertisementsForm(AdvertisementsBean bean)
        {
            this.bean = bean;
            Text = "Chat advertisements";
            ClientSize = new Size(560, 360);
            // Assigning these replaces any callbacks the bean held before, so only this form hears
            // the bean's results.
            bean.OnLoad = OnLoad;
            bean.OnLoadImages = OnLoadImages;
            bean.OnSave = OnSave;
            // The face choices are filled once from the bean. The items are strings, which the
            // casts in Select and Keep depend on.
            facesListBox.Items.AddRange(bean.Faces.Cast<object>().ToArray());
            AddRow("Text", textEdit);
            AddRow("URL", urlEdit);
            AddRow("Faces", facesListBox);
            AddRow(string.Empty, enabledCheckBox);
            AddRow("Image", imageBox);
            AddRow(string.Empty, loadImageButton);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            buttons.Controls.AddRange(new Control[] { closeButton, saveButton, removeButton, addButton });
            Controls.Add(table);
            Controls.Add(advertisementsListBox);
            Controls.Add(buttons);
            // ShowList changes the selection too, so clearing or refilling the list also runs
            // through Select and Keep.
            advertisementsListBox.SelectedIndexChanged += (sender, args) => Select(advertisementsListBox.SelectedItem as BLAdvertisementEditable);
            addButton.Click += (sender, args) => AddAdvertisement();
            removeButton.Click += (sender, args) => RemoveAdvertisement();
            loadImageButton.Click += (sender, args) => LoadImageFromFile();
            saveButton.Click += (sender, args) => Save();
            closeButton.Click += (sender, args) => Close();
        }

        /// <summary>
        /// Adds a new advertisement to the list and selects it.
        /// </summary>
        public void AddAdvertisement()
        {
            var advertisement = new BLAdvertisementEditable { Text = "New advertisement" };
            // A new advertisement starts with every available face checked.
            advertisement.Faces.AddRange(bean.Faces);
            bean.Advertisements.Add(advertisement);
            // Rebuilding the list with the new item selected shows it through Select.
            ShowList(advertisement);
        }

        /// <summary>
        /// Takes the shown values into the selected advertisement and asks the bean to save the
        /// list.
        /// </summary>
        public void Save()
        {
            // Keep runs first so the values still in the controls are part of what the bean sends.
            Keep();
            saveButton.Enabled = false;
            // With no Save delegate on the bean, nothing is sent.
            bean.Save?.Invoke();
        }

        private void OnLoad(bool loaded)
        {
            Invoke(() =>
            {
                // A failed load closes the form, because there is no list to edit.
                if (!loaded)
                {
                    Close();
                    return;
                }

                saveButton.Enabled = true;
                // Create mode opens on a fresh advertisement, and any other mode opens on the one
                // the bean was given as selected.
                if (bean.OperationType == OperationType.Create)
                {
                    AddAdvertisement();
                }
                else
                {
                    ShowList(bean.SelectedAdvertisement);
                }
            });
        }

        private void OnLoadImages(bool loaded, BLAdvertisementEditable advertisement)
        {
            Invoke(() =>
            {
                // The image is shown only if that advertisement is still selected; comparing
                // references keeps a late reply from landing on another item.
                if (loaded && advertisement == shown)
                {
                    imageBox.Image = ToImage(advertisement.Image);
                }
            });
        }

        private void OnSave(bool saved)
        {
            Invoke(() =>
            {
                if (saved)
                {
                    // A saved list closes the form. On failure Save is enabled again so the user
                    // can retry with the edits intact.
                    Close();
                }
                else
                {
                    saveButton.Enabled = true;
                }
            });
        }

        private void ShowList(BLAdvertisementEditable selected)
        {
            // Clearing a list that has a selection raises SelectedIndexChanged, so Select(null)
            // keeps the current edits before the items go.
            advertisementsListBox.Items.Clear();
            advertisementsListBox.Items.AddRange(bean.Advertisements.Cast<object>().ToArray());
            // Setting the item shows it through Select. A null or missing item leaves nothing
            // selected and the editors unchanged.
            advertisementsListBox.SelectedItem = selected;
        }

        private void Select(BLAdvertisementEditable advertisement)
        {
            // The previous advertisement takes the control values before they are overwritten.
            // Without this step, edits would be lost on every change of selection.
            Keep();
            shown = advertisement;
            if (advertisement == null)
            {
                return;
            }

            textEdit.Text = advertisement.Text;
            urlEdit.Text = advertisement.Url;
            enabledCheckBox.Checked = advertisement.Enabled;
            // Each face is checked if the advertisement lists it. With choices "A" and "B" and
            // Faces ["B"], only "B" is checked.
            for (var i = 0; i < facesListBox.Items.Count; i++)
            {
                facesListBox.SetItemChecked(i, advertisement.Faces.Contains((string)facesListBox.Items[i]));
            }

            // Shows the image already held, or clears the picture when there is none.
            imageBox.Image = ToImage(advertisement.Image);
            // Only a stored advertisement with no image yet asks the bean for its images. A new
            // one has no Guid and never triggers a load.
            if (advertisement.Image == null && advertisement.Guid != null)
            {
                bean.LoadImages?.Invoke(advertisement.Guid);
            }
        }

        private void Keep()
        {
            if (shown == null)
            {
                return;
            }

            shown.Text = textEdit.Text;
            shown.Url = urlEdit.Text;
            shown.Enabled = enabledCheckBox.Checked;
            // Replaces the faces with a new list built from the checked items, in list order.
            shown.Faces = facesListBox.CheckedItems.Cast<string>().ToList();
        }

        private void RemoveAdvertisement()
        {
            if (shown == null)
            {
                return;
            }

            // shown is cleared before ShowList, so the Select(null) raised by clearing the list
            // skips Keep and writes nothing back into the removed item.
            bean.Advertisements.Remove(shown);
            shown = null;
            // Selects the first remaining advertisement, or nothing when the list is now empty.
            ShowList(bean.Advertisements.FirstOrDefault());
        }

        private void LoadImageFromFile()
        {
            using (var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif" })
            {
                // With nothing selected the dialog is never shown, since shown is tested first.
                if (shown == null || dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // The file's bytes serve as both the image and its preview.
                shown.Image = File.ReadAllBytes(dialog.FileName);
                shown.PreviewImage = shown.Image;
                imageBox.Image = ToImage(shown.Image);
            }
        }

        /// <summary>
        /// Wraps an Action in a MethodInvoker so the callbacks can pass lambdas to Control.Invoke.
        /// </summary>
        private void Invoke(System.Action action)
        {
            Invoke(new MethodInvoker(action));
        }

        private void AddRow(string caption, Control control)
        {
            var row = table.RowCount++;
            table.Controls.Add(new Label { Text = caption, AutoSize = true }, 0, row);
            table.Controls.Add(control, 1, row);
        }

        private static Image ToImage(byte[] bytes)
        {
            // A null byte array gives a null image, which clears the picture box.
            return bytes?.ToImage();
        }
    }
}
