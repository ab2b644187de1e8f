/*
 * Wraps one Mission as a grid row, showing its description, instant prize, points and paused
 * state, and validates the points. Hidden writes through to the Mission as soon as it changes.
 * Points and Paused stay on the row until Save copies them back.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.View
{
    internal class MissionRowViewModel : BaseValidateViewModel
    {
        private BaseViewModel instantPrize1;
        private bool hidden;
        private string description;
        private decimal points;
        private bool paused;

        /// <summary>
        /// Editable is fixed at construction. In the parent view model it decides whether the row's
        /// action removes the mission or pauses it.
        /// </summary>
        public MissionRowViewModel(Mission mission, bool editable)
        {
            Mission = mission;
            Editable = editable;

            Hidden = mission.Hidden;
            Points = mission.MissionPoints;
            Paused = mission.Paused;
        }

        public Mission Mission { get; }
        public bool Editable { get; }

        public bool Hidden
        {
            get { return hidden; }
            set 
            { 
                // The mission is written only when SetPropertyValue reports a new value, so
                // setting the same value again leaves the mission untouched.
                if (SetPropertyValue(ref hidden, value))
                {
                    OnHiddenChanged();
                }
            }
        }

        public string Description
        {
            get { return description; }
            set { SetPropertyValue(ref description, value); }
        }
        public BaseViewModel InstantPrize
        {
            get { return instantPrize1; }
            private set { SetPropertyValue(ref instantPrize1, value); }
        }
        public decimal Points
        {
            get { return points; }
            set { SetPropertyValue(ref points, value); }
        }
        public bool Paused
        {
            get { return paused; }
            set { SetPropertyValue(ref paused, value); }
        }

        /// <summary>
        /// Toggles the state: a paused row becomes active and an active one becomes paused. The
        /// mission sees the change only after Save.
        /// </summary>
        public void Pause()
        {
            Paused = !Paused;
        }

        public void Init(BLBaseBonusSetting bonusSetting, BonusSettingsData bean)
        {
            InstantPrize = BonusSettingDescriptionViewModelFactory.GetViewModel(bonusSetting, bean);
        }

        private void OnHiddenChanged()
        {
            Mission.Hidden = hidden;
        }

        public void Save()
        {
            Mission.MissionPoints = points;
            Mission.Paused        = paused;
        }

        #region Validation

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(Points))
            {
                // Only exactly zero is reported; for example, 0 gives the error and 2.5 does not.
                if (Points == decimal.Zero)
                {
                    yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE, false);
                }
            }
        }

        #endregion
    }
}
