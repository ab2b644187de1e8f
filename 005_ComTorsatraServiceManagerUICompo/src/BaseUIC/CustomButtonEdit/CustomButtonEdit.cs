/*
 * Defines a DevExpress button editor variant whose glyph buttons are drawn from the button's own
 * image. The repository item registers the editor under the name CustomButtonEdit, linking the
 * editor, repository item, view info and painter types, and both static constructors call that
 * registration. The view info supplies a custom button painter. For Glyph buttons that painter
 * draws Button.Image into the given rectangle, and it leaves every other button kind to the base
 * painter.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomButtonEdit
{
    public class CustomButtonEdit : ButtonEdit
    {
        static CustomButtonEdit()
        {
            RepositoryItemCustomButtonEdit.RegisterCustomButtonEdit();
        }

        public override string EditorTypeName
        {
            get { return RepositoryItemCustomButtonEdit.CustomButtonEdit; }
        }

        /// <summary>
        /// Hides the base Properties to return the typed repository item; the as-cast gives null if
        /// the underlying item is of another type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCustomButtonEdit Properties
        {
            get { return base.Properties as RepositoryItemCustomButtonEdit; }
        }
    }

    public class CustomButtonEditViewInfo : ButtonEditViewInfo
    {
        public CustomButtonEditViewInfo(RepositoryItem item) : base(item)
        {
        }

        protected override EditorButtonPainter CreateButtonPainter()
        {
            return new CustomEditorButtonPainter(new UltraFlatButtonObjectPainter());
        }

        public new RepositoryItemCustomButtonEdit Item
        {
            get { return base.Item as RepositoryItemCustomButtonEdit; }
        }
    }

    public class CustomEditorButtonPainter : EditorButtonPainter
    {
        public CustomEditorButtonPainter(ObjectPainter buttonPainter) : base(buttonPainter)
        {
        }
        protected override void DrawKindImage(EditorButtonObjectInfoArgs e, Rectangle rect)
        {
            //https://stackoverflow.com/questions/33920339/button-in-a-buttonedit-not-showing-correctly-in-devexpress-xtraeditors-buttonedi#33927969
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
            {
                // Nothing is drawn when the painter reports no image. The source rectangle spans
                // the reported image size from the origin, so the whole image is scaled into rect.
                if (!e.IsImageExists) return;

                var rectangle = new Rectangle(Point.Empty, e.ImageSize);
                if (e.Button.Image != null)
                {
                    e.Cache.Paint.DrawImage(e.Graphics, e.Button.Image, rect, rectangle, true);
                }
            }
            else
                base.DrawKindImage(e, rect);
        }
    }

    public class RepositoryItemCustomButtonEdit : RepositoryItemButtonEdit
    {
        public const string CustomButtonEdit = "CustomButtonEdit";
        public override string EditorTypeName
        {
            get { return CustomButtonEdit; }
        }

        static RepositoryItemCustomButtonEdit()
        {
            RegisterCustomButtonEdit();
        }

        public RepositoryItemCustomButtonEdit()
        {
        }

        public static void RegisterCustomButtonEdit()
        {
            DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors.Add(
                new DevExpress.XtraEditors.Registrator.EditorClassInfo(CustomButtonEdit,
                    typeof(CustomButtonEdit), typeof(RepositoryItemCustomButtonEdit),
                    typeof(CustomButtonEditViewInfo), new ButtonEditPainter(), true));
        }
    }
}
