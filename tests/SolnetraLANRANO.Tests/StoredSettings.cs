using DalviNix.Models;
using SQLite;

namespace Solnetra.Tests
{
    /// <summary>
    /// Writes AppConfig.db3 as the app leaves it after a set-up: the token, the account's devices
    /// in the Config table, the first two of them chosen, and the active language.
    /// </summary>
    public static class StoredSettings
    {
        public static void Write(WatchRun run, string token, string language, params Config[] devices)
        {
            using var db = new SQLiteConnection(run.DatabasePath);
            db.CreateTable<Config>();
            db.CreateTable<Seleccionado>();
            db.CreateTable<Language>();
            db.CreateTable<Configuration>();
            db.Insert(new Config { Id = 0, Tipo = "1", Name = "Token", Value = token });
            db.Insert(new Seleccionado { Id = 1, Tipo = "0", Name = "LockerID", Value = "" });
            db.Insert(new Seleccionado { Id = 2, Tipo = "2", Name = "OpenerID", Value = "" });
            for (int i = 0; i < devices.Length; i++)
            {
                devices[i].Id = i + 1;
                db.Insert(devices[i]);
                db.Update(new Seleccionado { Id = i + 1, Tipo = devices[i].Tipo, Name = devices[i].Name, Value = devices[i].Value });
            }
            db.Insert(new Language { Id = 1, Name = language, Value = language, Active = true });
            db.Insert(new Configuration { Id = 1, Tipo = "0", Name = "Vibracion", Value = "1", Activo = false });
        }
    }
}
