using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Torsatra.ServiceManager.Logging
{
    /// <summary>
    /// Hands out the program's named logs; each writes to its own file in the Logs folder beside the program.
    /// </summary>
    public class Logger
    {
        private readonly Dictionary<string, Log> logs = new Dictionary<string, Log>();

        private Logger()
        {
        }

        public static Logger Instance { get; } = new Logger();

        public Log GetLog(string name)
        {
            lock (logs)
            {
                if (!logs.TryGetValue(name, out var log))
                {
                    var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                    log = new Log(Path.Combine(folder, name + ".log"));
                    logs.Add(name, log);
                }
                return log;
            }
        }
    }

    /// <summary>
    /// One log file: each line holds the time, the level and the message, and an exception's text after it.
    /// </summary>
    public class Log
    {
        private readonly string path;

        internal Log(string path)
        {
            this.path = path;
        }

        public void error(string message, Exception exception = null) => Write("ERROR", message, exception);

        public void warning(string message, Exception exception = null) => Write("WARN", message, exception);

        public void trace(string message) => Write("TRACE", message, null);

        public void debug(string message) => Write("DEBUG", message, null);

        private void Write(string level, string message, Exception exception)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {message}";
            if (exception != null)
            {
                line += Environment.NewLine + exception;
            }
            lock (this)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, line + Environment.NewLine);
            }
        }
    }
}
