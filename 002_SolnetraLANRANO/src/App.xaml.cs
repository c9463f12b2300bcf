/*
 * Polls a remote smartlock endpoint every ten seconds and turns the returned device states into a
 * localized status string kept in the static MyStatus. OnStart reads the config database in the
 * app data directory for the active language, the selected lock and opener IDs and the bearer
 * token. Only when a token and a lock ID are present does it wire the timer to SolnetraAction.
 * Each tick checks connectivity, sends a GET with the token, maps the lock (type "0") and opener
 * (type "2") states to resource strings and joins them. OnSleep stops the timer and OnResume
 * reloads the culture and restarts it, with caught errors written as text into MyStatus.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Timers;
using DalviNix.Models;
using DalviNix.Resources;
using DalviNix.Services;
using RestSharp;
using SQLite;
using Tizen.Network.Connection;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolnetraLANRANO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Every path in this class reports its result here instead of throwing; it is also written
        /// from the timer's Elapsed callback, which System.Timers.Timer raises on a thread-pool
        /// thread.
        /// </summary>
        public static string MyStatus = "";
        /// <summary>
        /// OnStart appends DBFileExtension to this name to test for the file, while
        /// DatabaseService.NewConnection is given the bare name.
        /// </summary>
        private const string databaseFileName = "AppConfig";
        private const string DBFileExtension = ".db3";
        /// <summary>
        /// These three are filled from the Seleccionado and Config tables in OnStart and stay empty
        /// strings when the database file is missing.
        /// </summary>
        private string LockerID = "";
        private string OpenerID = "";
        private string Token = "";
        /// <summary>
        /// Configured in OnStart (10 s interval, repeating), stopped in OnSleep and started again
        /// in OnResume.
        /// </summary>
        private System.Timers.Timer aTimer = new Timer();

        public App()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs one polling round: a synchronous GET against the given URI, after which MyStatus
        /// holds the device states, the HTTP status name or an exception message.
        /// </summary>
        public void SolnetraAction(Uri uriString)
        {
         
            try
            {
                // The Tizen connection type is checked first; when it is Disconnected, no request
                // is made.
                ConnectionItem connection = ConnectionManager.CurrentConnection;
                if (connection.Type == ConnectionType.Disconnected)
                {
                    MyStatus = AppResources.NoInternetConnection;
                    return;
                }
                // The Xamarin.Essentials check comes second, so a link without internet access
                // ends in the else branch that sets NoInternetConnection.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet )
                {
                    try
                    {
                        
                        var client = new RestClient(uriString);
                        // Only on Ethernet is the system IPv4 proxy applied; the true argument
                        // bypasses it for local addresses.
                        if (connection.Type == ConnectionType.Ethernet)
                        {
                            string ProxyAddress = ConnectionManager.GetProxy(AddressFamily.IPv4);
                           
                            client.Proxy = new WebProxy(ProxyAddress, true);
                        }
                        // A stalled call holds this timer tick for five seconds at most, less than
                        // the ten between ticks.
                        client.Timeout = 5000;
                        var request = new RestRequest(Method.GET);
                        // OnStart starts the timer only after the token passed its non-empty
                        // check, so the header is never just "Bearer ".
                        request.AddHeader("Authorization", "Bearer " + Token);

                        var response = client.Execute(request);
                        Console.WriteLine(response.Content);
                        // A 404 is handled like success and its body is deserialized as a device
                        // list; a body that is not a JSON array throws, and the inner catch
                        // reports the message.
                        if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NoContent || response.StatusCode == HttpStatusCode.NotFound)
                        {
                            // An empty 204 body deserializes to null and counts as no devices.
                            IList<JResponse> myDevices = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<JResponse>>(response.Content) ?? new List<JResponse>();
                            string TempMyLockState = "";
                            string TempMyOpenState = "";
                            // Example: [{type "2", state "1"}, {type "0", state "3"}] gives opener
                            // state "1" and lock state "3". If both entries share a type, the
                            // second overwrites the first. Lists with zero or more than two
                            // entries leave both states empty, so both switches fall to their
                            // defaults.
                            if (myDevices.Count == 2)
                            {
                                if (myDevices[0].type == "0")
                                {
                                    TempMyLockState = myDevices[0].state.state;
                                }
                                else if (myDevices[0].type == "2")
                                {
                                    TempMyOpenState = myDevices[0].state.state;
                                }
                                if (myDevices[1].type == "0")
                                {
                                    TempMyLockState = myDevices[1].state.state;
                                }
                                else if (myDevices[1].type == "2")
                                {
                                    TempMyOpenState = myDevices[1].state.state;
                                }
                            }
                            else if (myDevices.Count == 1)
                            {
                                if (myDevices[0].type == "0")
                                {
                                    TempMyLockState = myDevices[0].state.state;
                                }
                                else if (myDevices[0].type == "2")
                                {
                                    TempMyOpenState = myDevices[0].state.state;
                                }
                            }
                            string LockStatus = "";
                            // An empty lock state (no type "0" device in the list) or any unlisted
                            // code selects MyStatusLDefault.
                            switch (TempMyLockState)
                            {
                                case "0":
                                    LockStatus = AppResources.MyStatusL0;
                                    break;
                                case "1":
                                    LockStatus = AppResources.MyStatusL1;
                                    break;
                                case "2":
                                    LockStatus = AppResources.MyStatusL2;
                                    break;
                                case "3":
                                    LockStatus = AppResources.MyStatusL3;
                                    break;
                                case "4":
                                    LockStatus = AppResources.MyStatusL4;
                                    break;
                                case "5":
                                    LockStatus = AppResources.MyStatusL5;
                                    break;
                                case "6":
                                    LockStatus = AppResources.MyStatusL6;
                                    break;
                                case "7":
                                    LockStatus = AppResources.MyStatusL7;
                                    break;
                                case "253":
                                    LockStatus = AppResources.MyStatusL253;
                                    break;
                                case "254":
                                    LockStatus = AppResources.MyStatusL254;
                                    break;
                                case "255":
                                    LockStatus = AppResources.MyStatusL255;
                                    break;
                                default:
                                    LockStatus = AppResources.MyStatusLDefault;
                                    break;
                            }
                            string OpenerStatus = "";
                            // Same mapping for the opener; an empty or unlisted code selects
                            // MyStatusODefault.
                            switch (TempMyOpenState)
                            {
                                case "0":
                                    OpenerStatus = AppResources.MyStatusO0;
                                    break;
                                case "1":
                                    OpenerStatus = AppResources.MyStatusO1;
                                    break;
                                case "2":
                                    OpenerStatus = AppResources.MyStatusO2;
                                    break;
                                case "3":
                                    OpenerStatus = AppResources.MyStatusO3;
                                    break;
                                case "4":
                                    OpenerStatus = AppResources.MyStatusO4;
                                    break;
                                case "5":
                                    OpenerStatus = AppResources.MyStatusO5;
                                    break;
                                case "6":
                                    OpenerStatus = AppResources.MyStatusO6;
                                    break;
                                case "7":
                                    OpenerStatus = AppResources.MyStatusO7;
                                    break;
                                case "253":
                                    OpenerStatus = AppResources.MyStatusO253;
                                    break;
                                case "254":
                                    OpenerStatus = AppResources.MyStatusO254;
                                    break;
                                case "255":
                                    OpenerStatus = AppResources.MyStatusO255;
                                    break;
                                default:
                                    OpenerStatus = AppResources.MyStatusODefault;
                                    break;
                            }
                            // The separator is added only when both texts are non-empty: lock text
                            // "A" and opener text "B" give "A / B", and if either is empty only
                            // the other remains.
                            MyStatus = LockStatus;
                            if (!string.IsNullOrEmpty(MyStatus) && !string.IsNullOrEmpty(OpenerStatus))
                            {
                                MyStatus += " / ";
                            }

                            MyStatus += OpenerStatus;

                        }
                        else
                        {


                            // Other codes show the enum name, e.g. HttpStatusCode.Unauthorized
                            // becomes "Unauthorized".
                            MyStatus = response.StatusCode.ToString();

                        }
                    }
                    catch (Exception xe)
                    {
                        // This catch covers the request, deserialization and any null state
                        // access; the outer catch covers the connection lookup before it.
                        MyStatus = xe.Message;
                    }
                }
                else
                {
                    MyStatus = AppResources.NoInternetConnection;
                }
            }

            catch (Exception ex)
            {
                MyStatus = ex.Message;
            }


        }

        /// <summary>
        /// Sets the culture, loads IDs and the token, and starts polling only if every check
        /// passes; any exception stops the sequence and its message goes to MyStatus.
        /// </summary>
        protected override void OnStart()
        {
            
            // The fixed endpoint is captured by the timer's Elapsed lambda below.
            Uri smartlockUri = new Uri("https://api.solnetra.io/smartlock");

            try
            {
                bool fileMissing = false;
                // The path is the app data directory plus "AppConfig" plus ".db3".
                string databasePath = Path.Combine(Tizen.Applications.Application.Current.DirectoryInfo.Data, databaseFileName) + DBFileExtension;

                if (!File.Exists(databasePath))
                {
                    fileMissing = true;
                }

                // With no database, en-US is forced so the resource lookup uses it, and no timer
                // is ever started.
                if (fileMissing)
                {
                    CultureInfo ci = new System.Globalization.CultureInfo("en-US", false);
                    System.Globalization.CultureInfo.DefaultThreadCurrentCulture = ci;
                    System.Globalization.CultureInfo.CurrentUICulture = ci;
                    MyStatus = AppResources.ConfigurationError;
                }
                else
                {
                    SQLiteConnection connection = DatabaseService.NewConnection(databaseFileName);
                    // SQLite-net's FindWithQuery returns null when no row matches, so a missing
                    // active language throws on .Value and lands in the outer catch.
                    string _lang = connection.FindWithQuery<Language>("select * from Language where Active = ?", true).Value;
                    CultureInfo ci = new System.Globalization.CultureInfo(_lang, false);
                    System.Globalization.CultureInfo.DefaultThreadCurrentCulture = ci;
                    System.Globalization.CultureInfo.CurrentUICulture = ci;
                    // The lock is the selected row whose Tipo is neither "1" nor "2"; the opener
                    // is the row with Tipo "2".
                    LockerID = connection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2").Value;
                    OpenerID = connection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2").Value;
                    Token = connection.FindWithQuery<Config>("select * from Config where Name = ?", "Token").Value;
                    if (string.IsNullOrEmpty(Token.Trim()))
                    {
                        MyStatus = AppResources.TokenDefine;
                    }
                    else if (string.IsNullOrEmpty(LockerID.Trim()) && string.IsNullOrEmpty(OpenerID.Trim()))
                    {
                        MyStatus = AppResources.DeviceError;
                    }
                    else
                    {
                        // Spaces are removed and a "0" is prefixed so that an empty ID parses to
                        // 0. For example, "1A 2B" becomes "01A2B", which is 6699. A non-hex
                        // character throws a FormatException before the timer is wired.
                        Int64 smartlockId = Int64.Parse("0" + LockerID.Replace(" ", ""), System.Globalization.NumberStyles.HexNumber);
                        // An opener-only configuration passes the earlier check but starts no
                        // polling.
                        if (!string.IsNullOrEmpty(LockerID.Trim()))
                        {
                            // The handler is attached inside OnStart, so each OnStart call adds
                            // one more subscription.
                            aTimer.Elapsed += (s, e) => {
                                SolnetraAction(smartlockUri);
                            };
                            // With AutoReset true, the timer fires every 10000 ms; the first poll
                            // comes ten seconds after start, not at once.
                            aTimer.AutoReset = true;
                            aTimer.Interval = 10000;
                            aTimer.Enabled = true;
                        }
                    }

                }
            }

            catch (Exception ex)
            {
                MyStatus = ex.Message;
            }

        }

        protected override void OnSleep()
        {
            // Stopping keeps the handler, interval and loaded IDs, so OnResume can simply start
            // the timer again.
            aTimer.Stop();
        }

        protected override void OnResume()
        {
            try
            {
                // A new connection re-reads the active language, so a change made while asleep
                // takes effect before polling resumes.
                string _lang = DatabaseService.NewConnection(databaseFileName).FindWithQuery<Language>("select * from Language where Active = ?", true).Value;
                CultureInfo ci = new System.Globalization.CultureInfo(_lang, false);
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = ci;
                System.Globalization.CultureInfo.CurrentUICulture = ci;
                aTimer.Start();
            }

            catch (Exception ex)
            {
                MyStatus = ex.Message;
            }
        }
    }
}
