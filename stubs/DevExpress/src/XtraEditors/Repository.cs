// Stand-in for DevExpress WinForms editor settings (DevExpress.XtraEditors.Repository): only the members this program calls.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The settings of an editor; the editor applies them when they change or initialization ends.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private int initCount;

        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public virtual string EditorTypeName => "BaseEdit";

        /// <summary>
        /// The editor's appearance.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>
        /// Raised when the settings are to be applied.
        /// </summary>
        internal event EventHandler Changed;

        /// <summary>
        /// Starts a designer initialization.
        /// </summary>
        public void BeginInit()
        {
            this.initCount++;
        }

        /// <summary>
        /// Ends a designer initialization and applies the settings.
        /// </summary>
        public void EndInit()
        {
            if (this.initCount > 0)
            {
                this.initCount--;
            }
            OnChanged();
        }

        /// <summary>
        /// Tells the editor to apply the settings, unless an initialization is running.
        /// </summary>
        protected void OnChanged()
        {
            if (this.initCount == 0)
            {
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The settings of a text editor.
    /// </summary>
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int maxLength;

        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public override string EditorTypeName => "TextEdit";

        /// <summary>
        /// The longest text the user can type; 0 means no limit.
        /// </summary>
        public int MaxLength
        {
            get => this.maxLength;
            set
            {
                this.maxLength = value;
                OnChanged();
            }
        }
    }

    /// <summary>
    /// The settings of a multi-line text editor.
    /// </summary>
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public override string EditorTypeName => "MemoEdit";
    }

    /// <summary>
    /// The settings of a text editor with buttons.
    /// </summary>
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        /// <summary>
        /// Creates the settings with one ellipsis button.
        /// </summary>
        public RepositoryItemButtonEdit()
        {
            Buttons.Add(new EditorButton());
        }

        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public override string EditorTypeName => "ButtonEdit";

        /// <summary>
        /// The buttons.
        /// </summary>
        public Collection<EditorButton> Buttons { get; } = new Collection<EditorButton>();
    }

    /// <summary>
    /// The settings of a link editor.
    /// </summary>
    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        private BorderStyles borderStyle;

        /// <summary>
        /// Creates the settings with no buttons.
        /// </summary>
        public RepositoryItemHyperLinkEdit()
        {
            Buttons.Clear();
        }

        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public override string EditorTypeName => "HyperLinkEdit";

        /// <summary>
        /// The editor's border.
        /// </summary>
        public BorderStyles BorderStyle
        {
            get => this.borderStyle;
            set
            {
                this.borderStyle = value;
                OnChanged();
            }
        }
    }

    /// <summary>
    /// The settings of an editor with a drop-down container.
    /// </summary>
    public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public override string EditorTypeName => "PopupContainerEdit";
    }
}
