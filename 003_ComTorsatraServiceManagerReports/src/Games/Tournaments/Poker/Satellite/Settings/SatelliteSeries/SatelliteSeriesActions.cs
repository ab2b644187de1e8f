using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Report.SitNGo;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries
{
    /// <summary>
    /// Tree action of the poker tournaments: opens the form of a new satellite series.
    /// </summary>
    internal class CreateSatelliteSeriesAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return Resources.CREATE_POKER_SATELLITE_SERIES;
        }

        /// <summary>
        /// Hidden unless the server has the satellites (tournament money) feature.
        /// </summary>
        public override ActionState CheckActionState(ActionArgs args) =>
            new FeaturesService(args.Controller.CurrentServer).HasFeature(FeatureKeys.SATELLITES) ? base.CheckActionState(args) : ActionState.Hidden;

        protected override string Permission => "Create tournament setting";

        protected override void Execute(IServer server)
        {
            new SatelliteSeriesActionLogic(server).Create();
        }
    }

    /// <summary>
    /// Row action of the Sit'n'Go settings list: opens the series of the selected setting, when it
    /// is in one, for editing.
    /// </summary>
    internal class EditSatelliteSeriesAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return Resources.EDIT_POKER_SATELLITE_SERIES;
        }

        /// <summary>
        /// Hidden unless the server has the satellites (tournament money) feature.
        /// </summary>
        public override ActionState CheckActionState(ActionArgs args) =>
            new FeaturesService(args.Controller.CurrentServer).HasFeature(FeatureKeys.SATELLITES) ? base.CheckActionState(args) : ActionState.Hidden;

        public override PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo("Edit tournament setting");
        }

        protected override bool CheckState(BLBase selectedObject)
        {
            return selectedObject is BLBaseSitNGoSettingReport setting && setting.SeriesId != null;
        }

        protected override void Execute(BLBase selectedObject)
        {
            var setting = (BLBaseSitNGoSettingReport)selectedObject;
            new SatelliteSeriesActionLogic(setting.Server).Edit(new BLBaseGUID(setting.SeriesId));
        }
    }

    /// <summary>
    /// Row action of the Sit'n'Go settings list: opens a copy of the series of the selected setting,
    /// which is saved as a new series of new settings.
    /// </summary>
    internal class CloneSatelliteSeriesAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Clone poker satellite series";
        }

        /// <summary>
        /// Hidden unless the server has the satellites (tournament money) feature.
        /// </summary>
        public override ActionState CheckActionState(ActionArgs args) =>
            new FeaturesService(args.Controller.CurrentServer).HasFeature(FeatureKeys.SATELLITES) ? base.CheckActionState(args) : ActionState.Hidden;

        public override PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo("Create tournament setting");
        }

        protected override bool CheckState(BLBase selectedObject)
        {
            return selectedObject is BLBaseSitNGoSettingReport setting && setting.SeriesId != null;
        }

        protected override void Execute(BLBase selectedObject)
        {
            var setting = (BLBaseSitNGoSettingReport)selectedObject;
            new SatelliteSeriesActionLogic(setting.Server).Clone(new BLBaseGUID(setting.SeriesId));
        }
    }
}
