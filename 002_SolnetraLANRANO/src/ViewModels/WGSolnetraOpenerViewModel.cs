/*
 * Drives the single unlock button for the selected opener device. The handler reads the opener row
 * and the bearer token from the local SQLite database. It builds a numeric id from the stored hex
 * digits and calls SolnetraAction with the unlock URI. SolnetraAction checks connectivity, sends
 * an authorized POST, and turns the status or any exception into one message string. It toasts the
 * message and vibrates only when that string equals the OK resource text.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using DalviNix.Models;
using DalviNix.Resources;
using DalviNix.Services;
using RestSharp;
//Librerias para Solnetra
using SQLite;
using Tizen.Network.Connection;
using Tizen.Wearable.CircularUI.Forms;
//Libreria para vibrar
using Xamarin.Essentials;
//Librerias para Mensajes
using Xamarin.Forms;

namespace SolnetraLANRANO.ViewModels
{
    public class WGSolnetraOpenerViewModel : DalviNix.Mvvm.BaseViewModel
    {
        private const string databaseFileName = "AppConfig";

        // Referencia para BBDD
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);

        /// <summary>
        /// Hex digits of the opener, refreshed from the Seleccionado row with Tipo "2" on every
        /// press.
        /// </summary>
        private string OpenerID = "";

        /// <summary>
        /// Stays empty when no Token row exists, in which case the header carries only "Bearer ".
        /// </summary>
        private string Token = "";

        private double Segundos;

        private bool Activado;

        /// <summary>
        /// Holds the last outcome text. SolnetraAction compares it with AppResources.OK to decide
        /// whether to vibrate.
        /// </summary>
        private string Respuesta = "";

        public ICommand ClickButtonCommandOpenerUnlock { get; private set; }

        public WGSolnetraOpenerViewModel()
        {
            // Acciones
            ClickButtonCommandOpenerUnlock = new Command(() => ClickButtonOpenerUnlock());
        }

        /// <summary>
        /// Blocks the caller for the whole request. Respuesta is always assigned before the toast,
        /// on every path.
        /// </summary>
        public void SolnetraAction(Uri uriString)
        {
            var connection = ConnectionManager.CurrentConnection;
            // The Tizen check catches a device that is disconnected outright. After that,
            // Xamarin.Essentials must also report Internet, or the same no-connection text is
            // used.
            if (connection.Type == ConnectionType.Disconnected)
            {
                Respuesta = AppResources.NoInternetConnection;
            }
            else if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    var client = new RestClient(uriString);

                    if (connection.Type == ConnectionType.Proxy)
                    {
                        string proxyAddress = ConnectionManager.GetProxy(AddressFamily.IPv4);
                        client.Proxy = new System.Net.WebProxy(proxyAddress, true);
                    }

                    client.Timeout = 5000;
                    var request = new RestRequest(Method.POST);
                    request.AddHeader("Authorization", "Bearer " + Token);
                    IRestResponse response = client.Execute(request);

                    // A 404 is treated like 200 or 204, so the body decides. A body that
                    // deserializes to null, or a detailMessage mentioning neither "smartlockId"
                    // nor "token", counts as OK.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.NoContent || response.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        JOrdenResponse jordenresponse = Newtonsoft.Json.JsonConvert.DeserializeObject<JOrdenResponse>(response.Content);
                        if (jordenresponse == null)
                        {
                            Respuesta = AppResources.OK;
                        }
                        else
                        {
                            if (jordenresponse.detailMessage.Contains("smartlockId"))
                            {
                                Respuesta = AppResources.smartlockIdError;
                            }
                            else if (jordenresponse.detailMessage.Contains("token"))
                            {
                                Respuesta = AppResources.tokenError;
                            }
                            else
                            {
                                Respuesta = AppResources.OK;
                            }
                        }
                    }
                    else if (response.StatusDescription.ToUpper() == "UNAUTHORIZED")
                    {
                        Respuesta = AppResources.Unauthorized;
                    }
                    else if (response.StatusDescription.ToUpper() == "LOCKED")
                    {
                        Respuesta = AppResources.Locked;
                    }
                    else
                    {
                        Respuesta = response.StatusDescription;
                    }
                }
                catch (Exception e)
                {
                    Respuesta = e.Message;
                }
            }
            else
            {
                Respuesta = AppResources.NoInternetConnection;
            }

            Toast.DisplayText(Respuesta);

            // Vibration needs the exact OK text, so no failure path vibrates.
            if (Respuesta == AppResources.OK)
            {
                // Needs the Vibracion row: Activo enables vibration, and Value is seconds with a
                // dot as the decimal separator.
                Activado = dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Activo;
                if (Activado)
                {
                    Segundos = Convert.ToDouble(dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Value, CultureInfo.InvariantCulture);
                    Vibration.Vibrate(TimeSpan.FromSeconds(Segundos));
                }
            }
        }

        /// <summary>
        /// Errors before SolnetraAction, such as a missing row or invalid hex, are caught here and
        /// toasted, and no request is made.
        /// </summary>
        void ClickButtonOpenerUnlock()
        {
            try
            {
                string Tipo = "";

                // Queries the first row with Tipo "2" three times, once as a null check and then
                // once each for Value and Tipo.
                if (dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2") != null)
                {
                    OpenerID = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2").Value;
                    Tipo = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2").Tipo;
                }
                else
                {
                    // With no row, Tipo and OpenerID stay empty and long.Parse throws
                    // FormatException on the empty string.
                    OpenerID = "";
                }

                if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token") != null)
                    Token = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token").Value;
                else
                    Token = "";

                // Tipo is always "2" here, so it becomes the leading hex digit. Value "1A 2B"
                // gives "21A2B" = 137771.
                var smartlockId = long.Parse(Tipo + OpenerID.Replace(" ", ""), NumberStyles.HexNumber);

                // The decimal id goes into the path with the unlock action, the same action the
                // locker view model uses for unlocking.
                Uri Enlace = new Uri("https://api.solnetra.io/smartlock/" + smartlockId.ToString() + "/action/unlock");
                SolnetraAction(Enlace);
            }
            catch (Exception Ex)
            {
                Toast.DisplayText(Ex.Message);
            }
        }
    }
}
