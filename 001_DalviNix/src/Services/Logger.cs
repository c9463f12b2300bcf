/*
 * Static wrappers over the Tizen platform log. Each level writes under one fixed tag. The compiler
 * fills in the caller's file path, member name and line number, so callers pass only the message.
 */
using System.Runtime.CompilerServices;

namespace DalviNix.Services
{
    public static class Logger
    {
        /// <summary>
        /// Every entry from these wrappers carries this tag, so filtering the device log by it
        /// shows only this app's messages.
        /// </summary>
        const string _tag = "DalviNix";

        /// <summary>
        /// The three optional parameters are meant to be left out. Passing them by hand replaces
        /// the caller information that the compiler would supply.
        /// </summary>
        public static void Verbose(string message,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Verbose(_tag, message, file, func, line);
        }

        public static void Debug(string message,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Debug(_tag, message, file, func, line);
        }

        public static void Info(string message,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Info(_tag, message, file, func, line);
        }

        public static void Warn(string message,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Warn(_tag, message, file, func, line);
        }

        public static void Error(string message,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Error(_tag, message, file, func, line);
        }

        public static void Fatal(string message,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Fatal(_tag, message, file, func, line);
        }
    }
}
