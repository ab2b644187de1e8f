/*
 * Ties one editor and its optional labels to a changed-value check. Whenever the editor's value
 * changes, the predicate runs again. Every control in the group is restyled as changed or
 * unchanged, and then ValueChanged is called. ChangedValueControlGroups sets that callback to
 * combine several groups into one flag.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using Com.Torsatra.ServiceManager.Utils;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common
{
    public class ChangedValueControlGroup
    {
        private readonly List<BaseControl> controls;
        private readonly Func<bool> checkValuePredicate;

        /// <summary>
        /// This is a public delegate field rather than an event, so assigning it replaces any
        /// earlier handler.
        /// </summary>
        public Action ValueChanged;

        public ChangedValueControlGroup(BaseEdit editor, Func<bool> checkValuePredicate, params BaseControl[] labels)
        {
            this.checkValuePredicate = checkValuePredicate;

            // The editor is always the first control styled, and the labels follow in the order
            // given.
            controls = new List<BaseControl> { editor };

            if (!CollectionUtils.IsEmpty(labels))
            {
                controls.AddRange(labels);
            }

            editor.EditValueChanged += textEdit_EditValueChanged;
        }

        /// <summary>
        /// Styling runs before ValueChanged, so listeners see the controls already restyled.
        /// </summary>
        private void textEdit_EditValueChanged(object sender, EventArgs e)
        {
            CheckAndSetChangedValueStyle();

            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// Applies the given flag without consulting the predicate.
        /// </summary>
        public void SetChangedValueStyle(bool changed)
        {
            foreach (BaseControl control in controls)
            {
                DevExpressControlHelper.SetChangedValueStyle(control, changed);
            }
        }

        public bool CheckValue()
        {
            return checkValuePredicate();
        }

        public bool CheckAndSetChangedValueStyle()
        {
            bool changed = checkValuePredicate();

            SetChangedValueStyle(changed);

            return changed;
        }
    }
}
