// Stand-in for DevExpress WinForms editor registration (DevExpress.XtraEditors.Registrator): only the members this program calls.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Registrator
{
    /// <summary>
    /// What an editor type is made of: its control, settings, view info and painter types.
    /// </summary>
    public class EditorClassInfo
    {
        /// <summary>
        /// Creates the registration of an editor type.
        /// </summary>
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, ButtonEditPainter painter, bool designTimeVisible)
        {
            Name = name;
            EditorType = editorType;
            PropertiesType = propertiesType;
            ViewInfoType = viewInfoType;
            Painter = painter;
            DesignTimeVisible = designTimeVisible;
        }

        /// <summary>
        /// The name the editor type is registered under.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The editor control's type.
        /// </summary>
        public Type EditorType { get; }

        /// <summary>
        /// The settings type.
        /// </summary>
        public Type PropertiesType { get; }

        /// <summary>
        /// The view info type.
        /// </summary>
        public Type ViewInfoType { get; }

        /// <summary>
        /// The painter.
        /// </summary>
        public ButtonEditPainter Painter { get; }

        /// <summary>
        /// Whether the designer offers the editor.
        /// </summary>
        public bool DesignTimeVisible { get; }
    }

    /// <summary>
    /// The registered editor types; an editor creates its settings from the entry for its EditorTypeName.
    /// </summary>
    public class EditorRegistrationInfo
    {
        /// <summary>
        /// The registry, holding the built-in editors.
        /// </summary>
        public static EditorRegistrationInfo Default { get; } = CreateDefault();

        /// <summary>
        /// The registered editor types.
        /// </summary>
        public Collection<EditorClassInfo> Editors { get; } = new Collection<EditorClassInfo>();

        /// <summary>
        /// The latest registration under the given name, or null.
        /// </summary>
        internal EditorClassInfo Find(string name)
        {
            return Editors.LastOrDefault(info => info.Name == name);
        }

        private static EditorRegistrationInfo CreateDefault()
        {
            var registry = new EditorRegistrationInfo();
            registry.Editors.Add(new EditorClassInfo("TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit), null, null, true));
            registry.Editors.Add(new EditorClassInfo("MemoEdit", typeof(MemoEdit), typeof(RepositoryItemMemoEdit), null, null, true));
            registry.Editors.Add(new EditorClassInfo("ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), true));
            registry.Editors.Add(new EditorClassInfo("HyperLinkEdit", typeof(HyperLinkEdit), typeof(RepositoryItemHyperLinkEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), true));
            registry.Editors.Add(new EditorClassInfo("PopupContainerEdit", typeof(PopupContainerEdit), typeof(RepositoryItemPopupContainerEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), true));
            return registry;
        }
    }
}
