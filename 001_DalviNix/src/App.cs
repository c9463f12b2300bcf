/*
 * Sets up the Xamarin.Forms application and, while it is being constructed, prepares a local
 * SQLite configuration database. InitiateSQLite checks whether the database file exists, opens a
 * connection through DatabaseService, and creates the four tables only when the file was absent.
 * It then inserts each default row by fixed Id wherever that row is missing. Last, it applies the
 * culture of the language row marked active. The lifecycle hooks are empty.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Net.Http;
using DalviNix.Models;
using System.Globalization;
using System.Resources;
using DalviNix.Services;
using DalviNix.Views;
using System.IO;
using Tizen.Network.Connection;
using Tizen.Applications;
using Xamarin.Forms.Internals;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Tizen;

namespace DalviNix
{
    public partial class App : Xamarin.Forms.Application
    {
        /// <summary>
        /// Name of the Database file
        /// </summary>
        const string databaseFileName = "AppConfig";
        /// <summary>
        /// File extension name
        /// </summary>
        const string DBFileExtension = ".db3";        


        /// <summary>
        /// Static, so every page reads and changes the same shared value; both colors start as
        /// LightGreen.
        /// </summary>
        public static Color colorCTN = Color.LightGreen;
        public static Color colorRTO = Color.LightGreen;


        /// <summary>
        /// Constructor
        /// </summary>
        public App()
        {
            InitializeComponent();
            InitiateSQLite();
        }

        /// <summary>
        /// Inicialice the database
        /// </summary>
        public void InitiateSQLite()
        {
            //Look if file exist to create or no the tables
            bool FileMissing = false;
            // FileMissing is set when the database file is missing, so the tables are created
            // only on the first run.
            if (!System.IO.File.Exists(System.IO.Path.Combine(Tizen.Applications.Application.Current.DirectoryInfo.Data, databaseFileName) + DBFileExtension))
            {
                FileMissing = true;
            }

            // The existence check runs before this call; if opening a connection creates the file,
            // checking afterwards would always find it.
            var db = DatabaseService.NewConnection(databaseFileName);
            if (FileMissing)
            {
                // These run only on a first run; an existing file is taken to already hold all
                // four tables.
                db.CreateTable<Config>();
                db.CreateTable<Seleccionado>();
                db.CreateTable<Language>();
                db.CreateTable<Configuration>();
            } 
            // Each default row is looked up by its Id and inserted only when absent, so stored
            // values such as a saved token are never overwritten on later starts.
            if(db.FindWithQuery<Config>("select * from Config where Id = ?", 0) == null)
            {
                Config newConfig = new Config();
                newConfig.Id = 0;
                newConfig.Tipo = "1";
                newConfig.Name = "Token";
                newConfig.Value = "";
                db.Insert(newConfig);
            }
            // The vibration setting gets Id 1 and starts with Activo false.
            if (db.FindWithQuery<Configuration>("select * from Configuration where Id = ?", 1) == null)
            {
                Configuration newConfig = new Configuration();
                newConfig.Id = 1;
                newConfig.Name = "Vibracion";
                newConfig.Tipo = "0";
                newConfig.Value = "1";
                newConfig.Activo = false;
                newConfig.Parameter1 = "";
                newConfig.Parameter2 = "";
                db.Insert(newConfig);
            }
            // LockerID (Id 1) and OpenerID (Id 2) both start with an empty Value.
            if (db.FindWithQuery<Seleccionado>("select * from Seleccionado where Id = ?", 1) == null)
            {
                Seleccionado newConfig = new Seleccionado();
                newConfig.Id = 1;
                newConfig.Name = "LockerID";
                newConfig.Tipo = "0";
                newConfig.Value = "";
                db.Insert(newConfig);
            }
            if (db.FindWithQuery<Seleccionado>("select * from Seleccionado where Id = ?", 2) == null)
            {
                Seleccionado newConfig = new Seleccionado();
                newConfig.Id = 2;
                newConfig.Name = "OpenerID";
                newConfig.Tipo = "2";
                newConfig.Value = "";
                db.Insert(newConfig);
            }
            // Of the four language rows, only English (Id 1) is seeded with Active true, so a new
            // database starts in en-US.
            if (db.FindWithQuery<Language>("select * from Language where Id = ?", 1) == null)
            {
                Language newConfig = new Language();
                newConfig.Id = 1;
                newConfig.Name = "English";
                newConfig.Value = "en-US";
                newConfig.Flag = "uk.png";
                newConfig.Active = true;
                db.Insert(newConfig);
            }
            if (db.FindWithQuery<Language>("select * from Language where Id = ?", 2) == null)
            {
                Language newConfig = new Language();
                newConfig.Id = 2;
                newConfig.Name = "Español";
                newConfig.Value = "es-ES";
                newConfig.Flag = "es.png";
                newConfig.Active = false;
                db.Insert(newConfig);
            }
            if (db.FindWithQuery<Language>("select * from Language where Id = ?", 3) == null)
            {
                Language newConfig = new Language();
                newConfig.Id = 3;
                newConfig.Name = "Français";
                newConfig.Value = "fr-FR";
                newConfig.Flag = "fr.png";
                newConfig.Active = false;
                db.Insert(newConfig);
            }
            if (db.FindWithQuery<Language>("select * from Language where Id = ?", 4) == null)
            {
                Language newConfig = new Language();
                newConfig.Id = 4;
                newConfig.Name = "Deutsch";
                newConfig.Value = "de-DE";
                newConfig.Flag = "de.png";
                newConfig.Active = false;
                db.Insert(newConfig);
            }

            // This takes the first row with Active true. If no row is active, it returns null and
            // the next line throws.
            var ActiveLanguage = db.FindWithQuery<Language>("select * from Language where Active = ?", true);

            // Passing false ignores user overrides of the culture's settings; for example, Value
            // "es-ES" yields the standard Spanish culture.
            CultureInfo culture = new CultureInfo(ActiveLanguage.Value, false);
            // The default covers threads that have no culture of their own, while CurrentUICulture
            // changes only the current thread. The current thread's CurrentCulture and the default
            // UI culture are left unchanged.
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.CurrentUICulture = culture;
        }

        /// <summary>
        /// The start, sleep and resume hooks are empty, so all setup happens in the constructor.
        /// </summary>
        protected override void OnStart()
        {

        }

        protected override void OnSleep()
        {

        }

        protected override void OnResume()
        {

        }
    }
}
