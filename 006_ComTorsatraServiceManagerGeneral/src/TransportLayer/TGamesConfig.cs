using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The server's game configuration as the session data brings it.
    /// </summary>
    [Serializable]
    public class TGamesConfig : TBaseTransportObject
    {
        /// <summary>
        /// The poker game types (Texas Hold'em, Omaha...) with their names.
        /// </summary>
        public TEntityItem[] pokerGameTypes;

        /// <summary>
        /// The poker game types a bad-beat jackpot can be kept for, with their names.
        /// </summary>
        public TEntityItem[] bbjGameTypes;
    }
}
