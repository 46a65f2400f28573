// Stand-in for the maker's utility library (NORVAVAN.Utility): the log file.
using System;

namespace NORVAVAN.Utility
{
    public static class LoggerHelper
    {
        public static void Info(string message) => throw new NotImplementedException();
        public static void Error(string message) => throw new NotImplementedException();
    }
}
