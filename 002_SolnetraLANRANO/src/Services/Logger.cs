/*
 * Sends log messages to the Tizen platform log under one fixed tag, at six severity levels. Each
 * method takes only the message text. The compiler fills in the caller's file path, member name
 * and line number through the Caller* attributes. The method passes all of them unchanged to the
 * matching Tizen.Log call.
 */
using System.Runtime.CompilerServices;
using System.Diagnostics;
using Tizen;

namespace SolnetraLANRANO.Services
{
    // https://docs.tizen.org/application/dotnet/guides/native-api/logging/
    public static class Logger
    {
        /// <summary>
        /// One tag is shared by all six methods, so every entry from this app can be filtered on
        /// the same value.
        /// </summary>
        private const string _tag = "SolnetraLANRANO";

        /// <summary>
        /// Callers should pass only the message. Passing file, func or line explicitly replaces the
        /// caller details the compiler would otherwise write into the log entry.
        /// </summary>
        public static void Verbose(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Verbose(_tag, message, file, func, line);
        }

        public static void Debug(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Debug(_tag, message, file, func, line);
        }

        public static void Info(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Info(_tag, message, file, func, line);
        }

        public static void Warn(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Warn(_tag, message, file, func, line);
        }

        public static void Error(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Error(_tag, message, file, func, line);
        }

        public static void Fatal(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Tizen.Log.Fatal(_tag, message, file, func, line);
        }
    }
}
