// Stand-in for the vendor library's logger (NorthernApex.Logger): each entry is written as one line to standard
// error, with the time, the log's name and the level.
using System;
using System.IO;

namespace NorthernApex.Logger
{
    /// <summary>Levels from the most to the least severe.</summary>
    public enum LogLevel { Exception, ERROR1, Error, Normal, Information, Debug }

    public static class Log
    {
        private static string _Name = BuildName();
        private static LogLevel _Level = LogLevel.Information;

        /// <summary>The name of the running program, without its extension.</summary>
        public static string BuildName()
        {
            return Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
        }

        /// <summary>Starts the log under the given name.</summary>
        public static void Open(string Name)
        {
            _Name = Name;
        }

        /// <summary>Entries less severe than the given level are left out from now on.</summary>
        public static void Register(LogLevel Level)
        {
            _Level = Level;
        }

        public static void AddEvent(LogLevel Level, string Format, params object[] Args)
        {
            if (Level > _Level)
            {
                return;
            }
            string text = Args.Length == 0 ? Format : string.Format(Format, Args);
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}: {3}", DateTime.Now, _Name, Level, text);
        }
    }
}
