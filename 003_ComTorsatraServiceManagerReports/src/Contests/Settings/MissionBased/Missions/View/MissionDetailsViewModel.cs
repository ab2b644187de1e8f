/*
 * Generic base for mission detail view models: it implements IMissionDetailsViewModel on untyped
 * Mission values and forwards each call to abstract typed methods. Callers must pass a mission of
 * the matching type, since the SetMission and SaveMission casts throw InvalidCastException
 * otherwise. It also holds the editable flag and pushes the read-only state into the validating
 * base class.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View
{
    internal abstract class MissionDetailsViewModel<TMission> : BaseValidateViewModel, IMissionDetailsViewModel where TMission : Mission
    {
        private bool isMissionEditable;

        public bool IsMissionEditable
        {
            get => isMissionEditable;
            set => SetPropertyValue(ref isMissionEditable, value);
        }

        Mission IMissionDetailsViewModel.CreateMission(IReadOnlyList<MissionName> names)
        {
            // Returns the typed mission as a plain Mission, so no cast is needed on this path.
            return CreateMission(names);
        }

        void IMissionDetailsViewModel.SetMission(Mission mission)
        {
            SetMission((TMission)mission);
        }

        void IMissionDetailsViewModel.SaveMission(Mission mission)
        {
            SaveMission((TMission)mission);
        }

        public abstract WebDocPage WebDocPage { get; }

        public virtual void Init(MissionBasedContestBean bean)
        {
        }

        public virtual void SetReadOnly(bool isReadonly)
        {
            // IsReadOnly is inherited from BaseValidateViewModel; overrides call this so the form
            // itself also changes state.
            IsReadOnly = isReadonly;
        }

        protected abstract TMission CreateMission(IReadOnlyList<MissionName> names);

        protected abstract void SetMission(TMission mission);

        protected abstract void SaveMission(TMission mission);
    }
}
