using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// Registers what the reports part brings, once at start before the first explorer opens: its
    /// feature keys, and through each area's registrator that area's report nodes
    /// (ReportNodesManager), actions, links and explorers. An area brought into the build adds its
    /// registrator's call to RegisterAll.
    /// </summary>
    public static class ReportsRegistrator
    {
        public static void RegisterAll()
        {
            ServerFeatures.RegisterKeys(typeof(FeatureKeys));
            GlobalRegistrator.Register();
            ContestsRegistrator.Register();
            ClubGamesRegistrator.Register();
            UsersRegistrator.Register();
            CasinoRegistrator.Register();
            PokerRegistrator.Register();
        }
    }
}
