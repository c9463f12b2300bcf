// Stands in for the watch: the Tizen system log, one line on standard error for each entry.
using System;

namespace Tizen
{
    public static class Log
    {
        /// <summary>
        /// Unlike Tizen's caller-information parameters, these plain defaults leave file, func and
        /// line empty and 0 when a caller omits them.
        /// </summary>
        public static void Verbose(string tag, string message, string file = "", string func = "", int line = 0) => Write("V", tag, message, file, func, line);

        public static void Debug(string tag, string message, string file = "", string func = "", int line = 0) => Write("D", tag, message, file, func, line);

        public static void Info(string tag, string message, string file = "", string func = "", int line = 0) => Write("I", tag, message, file, func, line);

        public static void Warn(string tag, string message, string file = "", string func = "", int line = 0) => Write("W", tag, message, file, func, line);

        public static void Error(string tag, string message, string file = "", string func = "", int line = 0) => Write("E", tag, message, file, func, line);

        public static void Fatal(string tag, string message, string file = "", string func = "", int line = 0) => Write("F", tag, message, file, func, line);

        private static void Write(string level, string tag, string message, string file, string func, int line)
        {
            Console.Error.WriteLine($"{level}/{tag}: {System.IO.Path.GetFileName(file)}: {func}({line}) > {message}");
        }
    }
}
