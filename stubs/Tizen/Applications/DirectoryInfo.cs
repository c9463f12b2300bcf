// Stands in for the watch: the application's folders.
using System;
using System.IO;

namespace Tizen.Applications
{
    /// <summary>
    /// Data is the folder named by TIZEN_APP_DATA, else data/ under the current folder; it is made
    /// when missing, so the app and the widget share one AppConfig.db3 as on the watch.
    /// </summary>
    public class DirectoryInfo
    {
        public string Data
        {
            get
            {
                string data = Environment.GetEnvironmentVariable("TIZEN_APP_DATA");
                if (string.IsNullOrEmpty(data))
                {
                    data = Path.Combine(Directory.GetCurrentDirectory(), "data");
                }
                Directory.CreateDirectory(data);
                return data;
            }
        }
    }
}
