using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance
{
    /// <summary>
    /// A section of the game clients' appearance; while it is not enabled the clients show their
    /// defaults.
    /// </summary>
    internal abstract class BLGameClientAppearanceSection
    {
        protected BLGameClientAppearanceSection()
        {
        }

        protected BLGameClientAppearanceSection(TGameClientAppearanceSection transport)
        {
            Enabled = transport.enabled;
        }

        public bool Enabled { get; set; }

        /// <summary>
        /// Fills the fields every section has.
        /// </summary>
        protected void InitTransport(TGameClientAppearanceSection transport)
        {
            transport.enabled = Enabled;
        }
    }

    /// <summary>
    /// The control of a section: Save puts the edits pending in it into its section.
    /// </summary>
    internal interface IAppearanceControl
    {
        void Save();
    }
}
