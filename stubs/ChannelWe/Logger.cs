// Stand-in for the maker's ChannelWe.Utilities.Logger library (not to be had): a file logger with
// the members the editor calls, written from its callers. Each line is the pattern with {ts} (local
// time), {z} (UTC offset), {ln} / {ln:1w} (level name / its first letter) and {msg} filled in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ChannelWe.Utilities.Logger
{
    /// <summary>Severity, lowest first; a logger writes messages at or above its Level.</summary>
    public enum Level { Debug, Verbose, Config, Info, Warning, Exception }

    public abstract class Logger
    {
        public Level Level { get; set; }

        public static Loggers.FileLogger CreateFileLogger(string path, string pattern)
        {
            return new Loggers.FileLogger(path, pattern);
        }

        public abstract void Log(Level level, string message);
    }
}

namespace ChannelWe.Utilities.Logger.Loggers
{
    public class FileLogger : ChannelWe.Utilities.Logger.Logger
    {
        private readonly string path, pattern;
        private readonly List<string> buffer = new List<string>();
        private StreamWriter writer;

        public FileLogger(string path, string pattern)
        {
            this.path = path;
            this.pattern = pattern;
        }

        /// <summary>When set, lines are held until BufferSize of them wait, or until Close.</summary>
        public bool IsBufferingEnabled { get; set; }

        public int BufferSize { get; set; }

        public void Open()
        {
            lock (buffer)
            {
                writer = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete), Encoding.UTF8);
                Flush();
            }
        }

        public void Close()
        {
            lock (buffer)
            {
                Flush();
                if (writer != null) writer.Close();
                writer = null;
            }
        }

        public override void Log(Level level, string message)
        {
            if (level < Level) return;
            string line = pattern.Replace("{ts}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")).Replace("{z}", DateTime.Now.ToString("zzz"))
                .Replace("{ln:1w}", level.ToString().Substring(0, 1)).Replace("{ln}", level.ToString()).Replace("{msg}", message);
            lock (buffer)
            {
                buffer.Add(line);
                if (!IsBufferingEnabled || buffer.Count >= BufferSize) Flush();
            }
        }

        private void Flush()
        {
            if (writer == null) return;
            foreach (string line in buffer) writer.WriteLine(line);
            buffer.Clear();
            writer.Flush();
        }
    }
}
