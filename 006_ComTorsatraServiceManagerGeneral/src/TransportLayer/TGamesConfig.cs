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

        /// <summary>
        /// The casino games with the wallet each is played in.
        /// </summary>
        public TCasinoGame[] casinoGames;

        /// <summary>
        /// The club games (poker and Chinese poker) tables and tournaments are played with.
        /// </summary>
        public TClubGame[] clubGames;
    }

    /// <summary>
    /// A club game: its name and caption, game type, family ("Poker" or "ChinesePoker"), wallet,
    /// the seats a table may have, and for poker the betting structure and the config options.
    /// </summary>
    [Serializable]
    public class TClubGame : TBaseTransportObject
    {
        public string name;

        public string caption;

        public TGuid gameType;

        public string metaType;

        public TGuid wallet;

        public int minSeats;

        public int maxSeats;

        public TGuid pokerGameType;

        public TGuid[] options;
    }

    /// <summary>
    /// A casino game: its name and the wallet it is played in.
    /// </summary>
    [Serializable]
    public class TCasinoGame : TBaseTransportObject
    {
        public string name;

        public TGuid wallet;
    }
}
