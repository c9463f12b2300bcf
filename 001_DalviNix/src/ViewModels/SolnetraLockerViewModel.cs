/*
 * Sends lock and unlock POST requests for the currently selected smart lock. Each click re-reads
 * the Seleccionado row whose Tipo is neither "1" nor "2". It then finds the Config row with that
 * Name and rebuilds the numeric id by parsing the row's Tipo and Value together as hex. The POST
 * goes to the action URL with the stored "Token" value as bearer. SolnetraAction turns the
 * response into a message and shows it as a toast. On success, it vibrates for the seconds stored
 * in the active "Vibracion" Configuration row.
 */
using DalviNix.Models;
using DalviNix.Mvvm;
using DalviNix.Resources;
using DalviNix.Services;
using Newtonsoft.Json;
using RestSharp;
using SQLite;
using System;
using System.Windows.Input;
using Tizen.Applications;
using Tizen.Network.Connection;
using Tizen.Wearable.CircularUI.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace DalviNix.ViewModels
{
    public class SolnetraLockerViewModel : BaseViewModel
    {
        const string databaseFileName = "AppConfig";
        /// <summary>
        /// A single connection serves the constructor lookup and every click.
        /// </summary>
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);
        public ICommand ClickButtonCommandLockerLock { get; private set; }
        public ICommand ClickButtonCommandLockerUnlock { get; private set; }
        /// <summary>
        /// The fields hold values between the steps of one click. They are overwritten on each
        /// click, so nothing carries over except the last values.
        /// </summary>
        private String LockerName = "";
        private String LockerID = "";
        private String Token = "";
        private String Respuesta = "";
        /// <summary>
        /// Parsed with invariant culture, so a stored "0.5" means half a second on any device
        /// locale.
        /// </summary>
        private Double Segundos;
        private Boolean Activado;
        public SolnetraLockerViewModel()
        {
            ClickButtonCommandLockerLock = new Command(() => { ClickButtonLockerLock(); });
            ClickButtonCommandLockerUnlock = new Command(() => { ClickButtonLockerUnlock(); });            
            try
            {
                // The selection is read once at construction. An exception leaves the name empty
                // and shows its message as a toast.
                if (dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2") != null)
                {
                    LockerName = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2").Name;
                }
                else
                {
                    LockerName = "";
                }
            }
            catch (Exception ex)
            {
                LockerName = "";
                Toast.DisplayText(ex.Message);
            }
        }
        public void SolnetraAction(Uri uriString)
        {
            // There are two gates: the Tizen connection type, then Xamarin.Essentials network
            // access. Either one failing gives NoInternetConnection.
            var NetStatus = ConnectionManager.CurrentConnection;
            if (NetStatus.Type == ConnectionType.Disconnected)
            {
                Respuesta = AppResources.NoInternetConnection;
            }
            else
            {                
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {                    
                    try
                    {
                        var client = new RestClient(uriString);
                        // On a proxy connection, the system IPv4 proxy is used, bypassed for local
                        // addresses.
                        if (NetStatus.Type == ConnectionType.Proxy)
                        {
                            string proxy = ConnectionManager.GetProxy(AddressFamily.IPv4);
                            client.Proxy = new System.Net.WebProxy(proxy, true);
                        }
                        client.Timeout = 5000;
                        // The request has no body; the token header is its only payload.
                        var request = new RestRequest(Method.POST);
                        request.AddHeader("Authorization", "Bearer " + Token);
                        var response = client.Execute(request);
                        // 200, 204 and 404 all go on to body inspection rather than straight to an
                        // error.
                        if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.NoContent || response.StatusCode == System.Net.HttpStatusCode.NotFound)
                        {
                            JOrdenResponse jOrderResponse = JsonConvert.DeserializeObject<JOrdenResponse>(response.Content);
                            // An empty body deserializes to null and counts as success.
                            if (jOrderResponse == null)
                            {
                                Respuesta = AppResources.OK;
                            }
                            else
                            {
                                // "smartlockId" is checked before "token", so a message that
                                // contains both reports smartlockIdError.
                                if (jOrderResponse.detailMessage.Contains("smartlockId"))
                                {
                                    Respuesta = AppResources.smartlockIdError;
                                }
                                else if (jOrderResponse.detailMessage.Contains("token"))
                                {
                                    Respuesta = AppResources.tokenError;
                                }
                                else
                                {
                                    Respuesta = AppResources.OK;
                                }
                            }
                        }
                        else
                        {
                            // Any other status shows its description text.
                            Respuesta = response.StatusDescription;
                        }
                    }
                    catch (Exception ex)
                    {
                        Respuesta = ex.Message;
                    }
                }
                else
                {
                    Respuesta = AppResources.NoInternetConnection;
                }
            }
            Toast.DisplayText(Respuesta);
            // Success is found by comparing the message text with AppResources.OK, so any path
            // that produces that text triggers the vibration.
            if (Respuesta == AppResources.OK)
            {
                // The "Vibracion" row is looked up twice: once for the Activo flag, and once more
                // for the duration.
                Activado = dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Activo;
                if (Activado)
                {
                    Segundos = Convert.ToDouble(dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Value, System.Globalization.CultureInfo.InvariantCulture);
                    Vibration.Vibrate(TimeSpan.FromSeconds(Segundos));
                }
            }
        }
        private void ClickButtonLockerUnlock()
        {
            // The lock chosen with the page's arrows since this view model was built.
            LockerName = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2")?.Name ?? "";
            if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token") != null)
            {
                Token = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token").Value;
                // When no lock is selected, the click ends without any message.
                if (!String.IsNullOrEmpty(LockerName))
                {
                    if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", LockerName) != null)
                    {
                        LockerID = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", LockerName).Value;                        
                        // Spaces are removed from the Value before parsing. For example, Tipo "3"
                        // and Value "2C" give "32C", which is 812. The id is then written in
                        // decimal in the URL path.
                        Int64 smartlockId = Int64.Parse(dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", LockerName).Tipo + LockerID.Replace(" " , ""), System.Globalization.NumberStyles.HexNumber);
                        Uri clientUrl = new Uri("https://api.solnetra.io/smartlock/" + smartlockId + "/action/unlock");
                        SolnetraAction(clientUrl);
                    }
                    else
                    {
                        Toast.DisplayText(AppResources.smartlockIdError);
                    }
                }
            }
            else
            {
                Toast.DisplayText(AppResources.EnterToken);
            }
        }
        private void ClickButtonLockerLock()
        {
            // Same selection re-read as for unlock, so both buttons act on the lock chosen most
            // recently.
            LockerName = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2")?.Name ?? "";
            if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token") != null)
            {
                Token = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token").Value;
                // When no lock is selected, the click ends without any message.
                if (!String.IsNullOrEmpty(LockerName))
                {
                    if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", LockerName) != null)
                    {
                        LockerID = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", LockerName).Value;
                        Int64 smartlockId = Int64.Parse(dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", LockerName).Tipo + LockerID.Replace(" ", ""), System.Globalization.NumberStyles.HexNumber);
                        // Differs from unlock only in the final path segment "lock".
                        Uri clientUrl = new Uri("https://api.solnetra.io/smartlock/" + smartlockId + "/action/lock");
                        SolnetraAction(clientUrl);
                    }
                    else
                    {
                        Toast.DisplayText(AppResources.smartlockIdError);
                    }
                }
            }
            else
            {
                Toast.DisplayText(AppResources.EnterToken);
            }
        }
    }
}
