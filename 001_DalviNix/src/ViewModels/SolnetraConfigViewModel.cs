/*
 * Keeps a list of Config rows from the local SQLite database "AppConfig" and edits it in memory,
 * with at least ten slots. Slot 0's Value is sent as the bearer token. The slots from 1 on are
 * filled from the JSON list a GET to the smartlock endpoint returns, with each numeric id stored
 * as hex text. The config-id button and RefreshCommand both end in SolnetraAction, which reports
 * its outcome in MyStatus and a toast. The save command writes the slots back by recreating the
 * Config table and updating any Seleccionado row that has the same Id.
 */
using DalviNix.Models;
using DalviNix.Mvvm;
using DalviNix.Resources;
using DalviNix.Services;
using Newtonsoft.Json;
using RestSharp;
using SQLite;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Tizen.Network.Connection;
using Tizen.Wearable.CircularUI.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DalviNix.ViewModels
{
    public class SolnetraConfigViewModel : BaseViewModel
	{
        const string databaseFileName = "AppConfig";
        /// <summary>
        /// A single connection is opened when the view model is built and is shared by the load,
        /// fetch and save steps.
        /// </summary>
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);
        /// <summary>
        /// Every command reads and changes this list in place, so the bound view sees edits only
        /// through the items themselves.
        /// </summary>
        public IList<Models.Config> Configs { get; private set; }
        public ICommand ClickButtonCommandConfig { get; private set; }
        public ICommand ClickButtonCommandConfigId { get; private set; }
        /// <summary>
        /// Holds the outcome text of the last SolnetraAction. It raises no change notification, so
        /// the user sees it only through the toast.
        /// </summary>
        public string MyStatus { get; set; }
        private bool _isRefreshing;
        /// <summary>
        /// Raises the change notification so a bound pull-to-refresh view can show or hide its
        /// indicator.
        /// </summary>
        public bool IsRefreshing
        {
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
            get { return _isRefreshing; }
        }
        public SolnetraConfigViewModel()
		{
            ClickButtonCommandConfig = new Command(() => { ClickButtonSave(); });
            ClickButtonCommandConfigId = new Command(() => { ClickButtonConfigID(); });
            // Ordered by Id, so slot 0 is the stored row with the lowest Id.
            Configs = dbConnection.Query<Config>("SELECT * FROM Config ORDER BY Id ASC");
            // Pads the list to ten slots. For example, 3 stored rows get empty slots with Ids 3 to
            // 9; 10 or more stored rows get no padding.
            for (Int32 i = Configs.Count; i < 10;i++)
            {
                Config item = new Config() { Id = i, Tipo = "", Name = "", Value = "" };
                Configs.Add(item);
            }
        }
        public void SolnetraAction(Uri uriString)
        {
            try
            {
                // Without a token, no network check or request is made, and the user is asked to
                // enter one.
                if(!String.IsNullOrEmpty(Configs[0].Value))
                {
                    // There are two gates: the Tizen connection type, then Xamarin.Essentials
                    // network access. If either fails, the result is NoInternetConnection.
                    var NetStatus = ConnectionManager.CurrentConnection;                    
                    if (NetStatus.Type == ConnectionType.Disconnected)
                    {
                        MyStatus = AppResources.NoInternetConnection;
                    }
                    else
                    {
                        if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                        {
                            try
                            {                        
                                var client = new RestClient(uriString);
                                // On a proxy connection, the system IPv4 proxy is used, and the
                                // true argument bypasses it for local addresses.
                                if (NetStatus.Type == ConnectionType.Proxy)
                                {
                                    string proxy = ConnectionManager.GetProxy(AddressFamily.IPv4);
                                    client.Proxy = new System.Net.WebProxy(proxy, true);
                                }
                                // A stalled call blocks the caller for five seconds at most.
                                client.Timeout = 5000;
                                var request = new RestRequest(Method.GET);
                                request.AddHeader("Authorization", "Bearer " + Configs[0].Value);
                                var response = client.Execute(request);
                                // 404 is handled like 200 and 204, and its body is parsed as the
                                // list too.
                                if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.NoContent || response.StatusCode == System.Net.HttpStatusCode.NotFound)
                                {
                                    List<JResponse> jResponse = JsonConvert.DeserializeObject<List<JResponse>>(response.Content);
                                    // Response items start at slot 1 because slot 0 holds the
                                    // token.
                                    Int32 i = 1;
                                    foreach (var item in jResponse)
                                    {
                                        // i only grows by one per item, so this appends exactly
                                        // one slot whenever the response has more items than the
                                        // list.
                                        if (Configs.Count <= i)
                                        {
                                            Config item_config = new Config() { Id = i, Tipo = "", Name = "", Value = "" };
                                            Configs.Add(item_config);
                                        }
                                        Configs[i].Tipo = item.type;
                                        Configs[i].Name = item.name;
                                        if (item.type == "0")
                                        {
                                            // Type "0" keeps the full uppercase hex. For example,
                                            // smartlockId 1234 gives "4D2". The lock view models
                                            // parse Tipo + Value as hex, so "0" + "4D2" gives 1234
                                            // back.
                                            Configs[i].Value = Convert.ToInt64(item.smartlockId).ToString("X");
                                        }
                                        else
                                        {
                                            // Other types drop the first hex digit. For example,
                                            // type "2" with id 556 (0x22C) stores "2C", and "2" +
                                            // "2C" parsed as hex gives 556 again.
                                            Configs[i].Value = Convert.ToInt64(item.smartlockId).ToString("X").Substring(1, Convert.ToInt64(item.smartlockId).ToString("X").Length - 1);
                                        }
                                        i++;
                                    }
                                    // Slots past the returned items are blanked but not removed,
                                    // so the list keeps its length.
                                    for (Int32 j = i; j < Configs.Count; j++)
                                    {
                                        Configs[j].Tipo = "";
                                        Configs[j].Name = "";
                                        Configs[j].Value = "";
                                    }
                                    MyStatus = AppResources.OK;
                                }
                                else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                                {
                                    MyStatus = AppResources.Unauthorized;
                                }
                                else if (response.StatusCode == System.Net.HttpStatusCode.Locked)
                                {
                                    MyStatus = AppResources.Locked;
                                }
                                else
                                {
                                    // Any other status is shown by its enum name.
                                    MyStatus = response.StatusCode.ToString();
                                }
                            }
                            catch (Exception ex)
                            {
                                MyStatus = ex.Message;
                            }
                        }
                        else
                        {
                            MyStatus = AppResources.NoInternetConnection;
                        }
                    }
                }
                else
                {
                    MyStatus = AppResources.EnterToken;
                }
            }
            catch (Exception ex)
            {
                MyStatus = ex.Message;
            }
            // Runs on every path, including caught exceptions, so each call ends with exactly one
            // toast.
            Toast.DisplayText(MyStatus);
        }
        /// <summary>
        /// Rewrites the Config table from the in-memory list: it drops and recreates the table,
        /// then inserts only the filled slots. Without a token it keeps the table as it is.
        /// </summary>
        private void ClickButtonSave()
        {
            if (String.IsNullOrEmpty(Configs[0].Value))
            {
                Toast.DisplayText(AppResources.EnterToken);
                return;
            }
            dbConnection.DropTable<Config>();
            dbConnection.CreateTable<Config>();
            for (Int32 i = 0; i <= Configs.Count - 1; i++)
            {
                // The Id is taken from the slot index, not from the loaded row, so stored Ids
                // follow list positions.
                Config item_config = new Config() { Id = i, Tipo = Configs[i].Tipo, Name = Configs[i].Name, Value = Configs[i].Value };
                // Slots with an empty Value are skipped.
                if(!String.IsNullOrEmpty(item_config.Value))
                {
                    dbConnection.Insert(item_config);
                    if (!String.IsNullOrEmpty(Configs[i].Tipo))
                    {
                        Seleccionado item_seleccionado = new Seleccionado() { Id = i, Name = Configs[i].Name, Tipo = Configs[i].Tipo, Value = Configs[i].Value };
                        // Update only changes an existing Seleccionado row with this Id and
                        // inserts none, so a slot becomes selectable only if such a row already
                        // exists.
                        dbConnection.Update(item_seleccionado);
                    }
                }
            }
            Toast.DisplayText(AppResources.OK);
        }
        /// <summary>
        /// Sends the same GET as a refresh.
        /// </summary>
        private void ClickButtonConfigID()
        {
            Uri clientUrl = new Uri("https://api.solnetra.io/smartlock/");
            SolnetraAction(clientUrl);            
        }
        // Load info
        private void CargarDispositivos()
        {
            Uri clientSmartlock = new Uri("https://api.solnetra.io/smartlock/");
            SolnetraAction(clientSmartlock);
        }
        /// <summary>
        /// A new Command is built on every get. The flag is cleared only after the synchronous
        /// request returns, which can take up to the five-second timeout.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new Command(() => {
                    IsRefreshing = true;
                    CargarDispositivos();
                    IsRefreshing = false;
                });
            }
        }
    }
}
