/*
 * Abstract base for the contest-type-specific parameters panel. It offers overridable lifecycle
 * hooks that do little or nothing by default, requires subclasses to build the saved parameters
 * and a documentation page, and lets them turn off registration-required.
 */
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Parameters
{
    abstract class ContestParametersViewModel : BaseValidateViewModel
    {
        bool isEditMode;

        public bool IsEditMode
        {
            get => isEditMode;
            set => SetPropertyValue(ref isEditMode, value);
        }

        public virtual void Init(ContestSettingBean bean)
        {
            // Edit mode comes only from the bean's operation type being Edit.
            IsEditMode = bean.OperationType == OperationType.Edit;
        }

        public virtual void SetDefault(ContestSettingBean bean)
        {
        }

        public virtual void SetData(ContestEditorConfig contestEditorConfig)
        {
        }

        public abstract ContestSettingParameters Save();

        public virtual void SetParameters(ContestSettingParameters contestSettingParameters)
        {
        }

        public virtual void SetReadOnly()
        {
            IsReadOnly = true;
        }

        public abstract WebDocPage DocLink { get; }

        /// <summary>
        /// True unless a subclass overrides it.
        /// </summary>
        public virtual bool RegistrationRequiredEnabled => true;
    }
}
