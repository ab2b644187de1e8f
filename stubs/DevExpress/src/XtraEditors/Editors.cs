// Stand-in for DevExpress WinForms editors (DevExpress.XtraEditors): only the members this program calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Base of the editors: an edit value and the settings registered for the editor's type name.
    /// </summary>
    public class BaseEdit : BaseControl
    {
        private object editValue;
        private RepositoryItem properties;

        /// <summary>
        /// Raised after the edit value changed.
        /// </summary>
        public event EventHandler EditValueChanged;

        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public virtual string EditorTypeName => "BaseEdit";

        /// <summary>
        /// The edited value.
        /// </summary>
        [Bindable(true)]
        public object EditValue
        {
            get => this.editValue;
            set
            {
                if (Equals(this.editValue, value))
                {
                    return;
                }
                this.editValue = value;
                OnEditValueChanged();
            }
        }

        /// <summary>
        /// The editor's settings, created from the registration of EditorTypeName.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties
        {
            get
            {
                if (this.properties == null)
                {
                    Type type = Registration?.PropertiesType ?? typeof(RepositoryItem);
                    this.properties = (RepositoryItem)Activator.CreateInstance(type);
                    this.properties.Changed += (sender, args) => ApplyProperties();
                }
                return this.properties;
            }
        }

        /// <summary>
        /// The registration of EditorTypeName, or null.
        /// </summary>
        internal EditorClassInfo Registration => EditorRegistrationInfo.Default.Find(EditorTypeName);

        /// <summary>
        /// Raises EditValueChanged.
        /// </summary>
        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Applies the settings to the editor.
        /// </summary>
        protected virtual void ApplyProperties()
        {
        }

        /// <summary>
        /// Applies the settings once the control exists.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ApplyProperties();
        }
    }

    /// <summary>
    /// A text editor; typed text becomes the edit value, converted to the type of the last value
    /// the program gave it, as a masked editor keeps its value a number: an empty text gives that
    /// type's default, a text that does not convert leaves the value as it was.
    /// </summary>
    public class TextEdit : BaseEdit
    {
        private bool showingValue;
        private Type valueType;

        /// <summary>
        /// Creates the editor with its text box.
        /// </summary>
        public TextEdit()
        {
            TextBox = new TextBox { Dock = DockStyle.Fill };
            TextBox.TextChanged += OnTextBoxTextChanged;
            Controls.Add(TextBox);
        }

        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public override string EditorTypeName => "TextEdit";

        /// <summary>
        /// The text settings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        /// <summary>
        /// The shown text.
        /// </summary>
        public override string Text
        {
            get => TextBox.Text;
            set => TextBox.Text = value;
        }

        /// <summary>
        /// The default size.
        /// </summary>
        protected override Size DefaultSize => new Size(100, 20);

        /// <summary>
        /// The text box that shows and edits the text.
        /// </summary>
        internal TextBox TextBox { get; }

        /// <summary>
        /// Shows the new value, then raises EditValueChanged.
        /// </summary>
        protected override void OnEditValueChanged()
        {
            if (!this.showingValue)
            {
                this.valueType = EditValue == null ? this.valueType : EditValue is string ? null : EditValue.GetType();
                this.showingValue = true;
                try
                {
                    TextBox.Text = EditValue == null ? string.Empty : Convert.ToString(EditValue, System.Globalization.CultureInfo.CurrentCulture);
                }
                finally
                {
                    this.showingValue = false;
                }
            }
            base.OnEditValueChanged();
        }

        /// <summary>
        /// Applies the length limit, alignment and background.
        /// </summary>
        protected override void ApplyProperties()
        {
            RepositoryItemTextEdit settings = Properties;
            TextBox.MaxLength = settings.MaxLength > 0 ? settings.MaxLength : 32767;
            AppearanceObject appearance = settings.Appearance;
            if (appearance.Options.UseTextOptions)
            {
                TextBox.TextAlign = appearance.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right
                    : appearance.TextOptions.HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center
                    : HorizontalAlignment.Left;
            }
            if (appearance.Options.UseBackColor && appearance.BackColor.A == 255)
            {
                TextBox.BackColor = appearance.BackColor;
            }
        }

        private void OnTextBoxTextChanged(object sender, EventArgs e)
        {
            OnTextChanged(e);
            if (this.showingValue)
            {
                return;
            }
            this.showingValue = true;
            try
            {
                EditValue = Parse(TextBox.Text);
            }
            finally
            {
                this.showingValue = false;
            }
        }

        private object Parse(string text)
        {
            if (this.valueType == null)
            {
                return text.Length == 0 ? null : text;
            }
            if (text.Length == 0)
            {
                return this.valueType.IsValueType ? Activator.CreateInstance(this.valueType) : null;
            }
            TypeConverter converter = TypeDescriptor.GetConverter(this.valueType);
            try
            {
                return converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, text);
            }
            catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex.InnerException is FormatException || ex.InnerException is OverflowException)
            {
                return EditValue;
            }
        }
    }

    /// <summary>
    /// A multi-line text editor.
    /// </summary>
    public class MemoEdit : TextEdit
    {
        /// <summary>
        /// Creates the editor with a multi-line text box.
        /// </summary>
        public MemoEdit()
        {
            TextBox.Multiline = true;
            TextBox.ScrollBars = ScrollBars.Vertical;
            TextBox.AcceptsReturn = true;
        }

        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public override string EditorTypeName => "MemoEdit";

        /// <summary>
        /// The memo settings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
    }

    /// <summary>
    /// A text editor with buttons, drawn by the view info and painter registered for its type name.
    /// </summary>
    public class ButtonEdit : TextEdit
    {
        private readonly Control buttonArea;
        private ButtonEditViewInfo viewInfo;

        /// <summary>
        /// Creates the editor with its button area on the right.
        /// </summary>
        public ButtonEdit()
        {
            this.buttonArea = new Control { Dock = DockStyle.Right };
            this.buttonArea.Paint += OnButtonAreaPaint;
            Controls.Add(this.buttonArea);
        }

        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public override string EditorTypeName => "ButtonEdit";

        /// <summary>
        /// The button settings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        /// <summary>
        /// Sizes the button area to the buttons.
        /// </summary>
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            this.buttonArea.Width = Properties.Buttons.Count * Math.Max(ClientSize.Height, 1);
            this.buttonArea.Invalidate();
        }

        /// <summary>
        /// Keeps the buttons square.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyProperties();
        }

        private void OnButtonAreaPaint(object sender, PaintEventArgs e)
        {
            EditorClassInfo registration = Registration;
            if (this.viewInfo == null)
            {
                Type viewInfoType = registration?.ViewInfoType ?? typeof(ButtonEditViewInfo);
                this.viewInfo = (ButtonEditViewInfo)Activator.CreateInstance(viewInfoType, (RepositoryItem)Properties);
            }
            (registration?.Painter ?? new ButtonEditPainter()).DrawButtons(e.Graphics, this.viewInfo, this.buttonArea.ClientRectangle);
        }
    }

    /// <summary>
    /// Shows its value as a link; a click raises OpenLink and, unless handled, opens the link.
    /// </summary>
    public class HyperLinkEdit : ButtonEdit
    {
        private readonly LinkLabel link;

        /// <summary>
        /// Creates the editor with a link in place of the text box.
        /// </summary>
        public HyperLinkEdit()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            TextBox.Visible = false;
            this.link = new LinkLabel { Dock = DockStyle.Fill, AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
            this.link.LinkClicked += (sender, args) => OnLinkClicked();
            Controls.Add(this.link);
            this.link.BringToFront();
        }

        /// <summary>
        /// Raised when the link is clicked.
        /// </summary>
        public event OpenLinkEventHandler OpenLink;

        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public override string EditorTypeName => "HyperLinkEdit";

        /// <summary>
        /// The link settings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;

        /// <summary>
        /// Shows the new value as the link text.
        /// </summary>
        protected override void OnEditValueChanged()
        {
            this.link.Text = EditValue == null ? string.Empty : Convert.ToString(EditValue, System.Globalization.CultureInfo.CurrentCulture);
            base.OnEditValueChanged();
        }

        /// <summary>
        /// Applies the background.
        /// </summary>
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            AppearanceObject appearance = Properties.Appearance;
            if (appearance.Options.UseBackColor)
            {
                BackColor = appearance.BackColor;
                this.link.BackColor = appearance.BackColor;
            }
        }

        private void OnLinkClicked()
        {
            var args = new OpenLinkEventArgs(EditValue);
            OpenLink?.Invoke(this, args);
            if (!args.Handled && args.EditValue is string address && Uri.IsWellFormedUriString(address, UriKind.Absolute))
            {
                System.Diagnostics.Process.Start(address);
            }
        }
    }

    /// <summary>
    /// A button editor whose button opens a drop-down container.
    /// </summary>
    public class PopupContainerEdit : ButtonEdit
    {
        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public override string EditorTypeName => "PopupContainerEdit";
    }
}
