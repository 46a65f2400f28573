// Stand-in for the maker's utility library (NORVAVAN.Utility): the log file, Log/<yyyy-MM-dd>.log beside the program.
using System;
using System.IO;

namespace NORVAVAN.Utility
{
    public static class LoggerHelper
    {
        private static readonly object _Lock = new object();

        public static void Info(string message) => Write("INFO", message);
        public static void Error(string message) => Write("ERROR", message);

        /// <summary>
        /// 追加一行带时间的日志; never throws.
        /// </summary>
        private static void Write(string level, string message)
        {
            try
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                Directory.CreateDirectory(folder);
                lock (_Lock)
                {
                    File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
