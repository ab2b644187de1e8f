/*
 * Base of every mission type. It keeps the localized names in a MultiLanguageContent and holds the
 * common mission settings as plain properties. Subclasses report their kind through MissionType.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions
{
    internal abstract class Mission : ICloneable<Mission>
    {
        private readonly MultiLanguageContent<MissionName> names;

        protected Mission(IReadOnlyList<MissionName> names)
        {
            this.names = new MultiLanguageContent<MissionName>(names);
            // Every new mission starts with 1 mission point.
            MissionPoints = 1;
        }

        public IReadOnlyList<MissionName> Names => names.LocalizedContent;

        public abstract MissionType MissionType { get; }

        public void SetNames(IReadOnlyList<MissionName> names)
        {
            this.names.SetLocalizedContent(names);
        }

        public int MissionNumber { get; set; }
        public int MaxHitsPerParticipant { get; set; }
        public decimal MissionPoints { get; set; }
        public bool Paused { get; set; }
        public BLBaseBonusSetting InstantPrize { get; set; }
        public bool Hidden { get; set; }

        /// <summary>
        /// MemberwiseClone is shallow. The clone therefore shares the names container and the
        /// InstantPrize reference with the original and copies only value fields.
        /// </summary>
        public Mission Clone()
        {
            var clonedMission = (Mission)MemberwiseClone();
            // A clone always starts unpaused, whatever the original's state.
            clonedMission.Paused = false;
            return clonedMission;
        }
    }
}
