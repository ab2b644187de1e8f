/*
 * Holds one animation's settings: a file that starts as the default file and can be reset to it,
 * plus an enabled flag and a non-zero duration. IsDefault compares file ids, so any item that
 * shares the default's id counts as the default.
 */
using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts
{
    public class AnimationConfig
    {
        private readonly FileStorageItem defaultFile;
        /// <summary>
        /// The duration starts at TimeSpan.Zero, a value the setter itself refuses, and stays there
        /// until Time is assigned.
        /// </summary>
        private TimeSpan time;
        
        public AnimationConfig(FileStorageItem defaultFile)
        {
            this.defaultFile = defaultFile;
            File = defaultFile;
        }
        
        public FileStorageItem File { get; private set; }
        public bool Enabled { get; set; }
        public bool IsDefault => defaultFile.Id.Equals(File.Id);

        public TimeSpan Time
        {
            get => time;
            // Only an exact zero is rejected; any other value, including a negative one, is
            // stored.
            set => time = value == TimeSpan.Zero
                ? throw new ArgumentOutOfRangeException(nameof(Time))
                : value;
        }
        
        public void SetFile(FileStorageItem item)
        {
            // Null is refused, so File stays non-null as long as the default given to the
            // constructor was non-null.
            File = item ?? throw new ArgumentNullException(nameof(item));
        }
        
        public void Reset()
        {
            File = defaultFile;
        }
    }
}
