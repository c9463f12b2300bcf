/*
 * Sends an unlock POST for the selected opener, which is the Seleccionado row with Tipo "2". Each
 * click re-reads that row and finds the Config row with the same Name. It rebuilds the numeric id
 * by parsing that row's Tipo and Value together as hex, then posts to the unlock URL with the
 * stored "Token" value as bearer. SolnetraAction turns the response into a toast message. On
 * success, it vibrates for the seconds in the active "Vibracion" Configuration row.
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
    public class SolnetraOpenerViewModel : BaseViewModel
    {
        const string databaseFileName = "AppConfig";
        /// <summary>
        /// A single connection serves the constructor lookup and every click.
        /// </summary>
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);        
        public ICommand ClickButtonCommandOpenerUnlock { get; private set; }
        /// <summary>
        /// The fields carry values between the steps of one click and are overwritten on the next.
        /// </summary>
        private String OpenerName = "";
        private String OpenerID = "";
        private String Token = "";
        private String Respuesta = "";
        /// <summary>
        /// Parsed with invariant culture, so a stored "1.5" means one and a half seconds on any
        /// locale.
        /// </summary>
        private Double Segundos;
        private Boolean Activado;
        public SolnetraOpenerViewModel()
        {            
            ClickButtonCommandOpenerUnlock = new Command(() => { ClickButtonOpenerUnlock(); });            
            try
            {
                // The selection is read at construction. An exception leaves the name empty and
                // shows its message as a toast.
                if (dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2") != null)
                {
                    OpenerName = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2").Name;
                }
                else
                {
                    OpenerName = "";
                }
            }
            catch (Exception ex)
            {
                OpenerName = "";
                Toast.DisplayText(ex.Message);
            }
        }
        public void SolnetraAction(Uri uriString)
        {
            // Connection type is checked first, then Xamarin.Essentials network access. Either
            // failing gives NoInternetConnection.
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
                        if (NetStatus.Type == ConnectionType.Proxy)
                        {
                            string proxy = ConnectionManager.GetProxy(AddressFamily.IPv4);
                            client.Proxy = new System.Net.WebProxy(proxy, true);
                        }
                        client.Timeout = 5000;
                        // The POST has no body; only the bearer header is sent.
                        var request = new RestRequest(Method.POST);
                        request.AddHeader("Authorization", "Bearer " + Token);
                        var response = client.Execute(request);
                        // 200, 204 and 404 all go on to body inspection.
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
                                // "smartlockId" is tested before "token", so a message with both
                                // reports smartlockIdError.
                                if (jOrderResponse.detailMessage.Contains("smartlockId"))
                                {
                                    Respuesta = AppResources.smartlockIdError;
                                } else if(jOrderResponse.detailMessage.Contains("token"))
                                {
                                    Respuesta = AppResources.tokenError;
                                } else
                                {
                                    Respuesta = AppResources.OK;
                                }
                            }
                        }
                        else
                        {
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
            // Success is detected by text equality with AppResources.OK, which gates the
            // vibration.
            if (Respuesta == AppResources.OK)
            {
                Activado = dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Activo;
                if (Activado)
                {
                    Segundos = Convert.ToDouble(dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Value, System.Globalization.CultureInfo.InvariantCulture);
                    Vibration.Vibrate(TimeSpan.FromSeconds(Segundos));
                }
            }
        }
        private void ClickButtonOpenerUnlock()
        {
            // The opener chosen with the page's arrows since this view model was built.
            OpenerName = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2")?.Name ?? "";
            if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token") != null)
            {
                Token = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token").Value;
                // There is no separate check for an empty name. Whether the request is sent
                // depends only on finding a Config row with this Name.
                if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", OpenerName) != null)
                {
                    OpenerID = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", OpenerName).Value;                    
                    // Spaces are removed before parsing. For example, Tipo "2" and Value "2C" give
                    // "22C", which is 556, and the URL carries 556 in decimal.
                    Int64 smartlockId = Int64.Parse(dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", OpenerName).Tipo + OpenerID.Replace(" " , ""), System.Globalization.NumberStyles.HexNumber);
                    Uri clientUrl = new Uri("https://api.solnetra.io/smartlock/" + smartlockId + "/action/unlock");
                    SolnetraAction(clientUrl);
                }
                else
                {
                    Toast.DisplayText(AppResources.smartlockIdError);
                }
            }
            else
            {
                Toast.DisplayText(AppResources.EnterToken);
            }
        }
    }
}
