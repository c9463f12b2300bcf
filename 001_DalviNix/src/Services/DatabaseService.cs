using System.IO;
using SQLite;

namespace DalviNix.Services
{
    /// <summary>
    /// Opens the SQLite files kept in the application's data folder, which the app and the widget
    /// share.
    /// </summary>
    public static class DatabaseService
    {
        /// <summary>
        /// Opens, and creates when missing, the file name + ".db3": the path that App tests to
        /// decide whether to create the tables.
        /// </summary>
        public static SQLiteConnection NewConnection(string name)
        {
            return new SQLiteConnection(Path.Combine(Tizen.Applications.Application.Current.DirectoryInfo.Data, name) + ".db3");
        }
    }
}
