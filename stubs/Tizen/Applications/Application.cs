// Stands in for the watch: Tizen.Applications.Application of Tizen.NET, reduced to the members the programs call.
using System;

namespace Tizen.Applications
{
    /// <summary>
    /// The running application and its folders.
    /// </summary>
    public abstract class Application : IDisposable
    {
        public static Application Current { get; protected set; }

        public DirectoryInfo DirectoryInfo { get; } = new DirectoryInfo();

        public virtual void Dispose()
        {
        }
    }
}
