/*
 * Drives the lock and unlock buttons for the selected smartlock. Each button handler reads the
 * selected device and the bearer token from the local SQLite database. It turns the stored hex
 * digits into a numeric id and builds the action URI. It then hands the URI to SolnetraAction.
 * That method checks connectivity, sends an authorized POST, and maps the response or any
 * exception to one message string. It toasts the message and vibrates only on success.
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
    public class WGSolnetraLockerViewModel : DalviNix.Mvvm.BaseViewModel
    {
        private const string databaseFileName = "AppConfig";

        // Referencia para BBDD
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);

        /// <summary>
        /// Hex digits of the selected locker, read again from the Seleccionado table on every
        /// button press before the URI is built.
        /// </summary>
        private string LockerID = "";

        /// <summary>
        /// Read from the Config table on every press. When there is no Token row it stays empty,
        /// and the request still goes out with a header of just "Bearer ".
        /// </summary>
        private string Token = "";

        /// <summary>
        /// Segundos and Activado are filled only after a successful action, from the Vibracion row,
        /// and nothing else reads them.
        /// </summary>
        private double Segundos;

        private bool Activado;

        /// <summary>
        /// Keeps the last outcome text. SolnetraAction compares it with AppResources.OK to decide
        /// whether to vibrate.
        /// </summary>
        private string Respuesta = "";

        /// <summary>
        /// Both commands are created in the constructor and call the private handlers with no
        /// parameter and no CanExecute check.
        /// </summary>
        public ICommand ClickButtonCommandLockerLock { get; private set; }

        public ICommand ClickButtonCommandLockerUnlock { get; private set; }

        public WGSolnetraLockerViewModel()
        {
            // Acciones
            ClickButtonCommandLockerLock = new Command(() => ClickButtonLockerLock());
            ClickButtonCommandLockerUnlock = new Command(() => ClickButtonLockerUnlock());
        }

        /// <summary>
        /// Runs synchronously. The network call blocks the caller for up to the timeout. Every path
        /// ends with Respuesta set, a toast, and an optional vibration.
        /// </summary>
        public void SolnetraAction(Uri uriString)
        {
            var connection = ConnectionManager.CurrentConnection;
            // Two checks gate the request. The Tizen connection type catches a device that is
            // fully disconnected, and Xamarin.Essentials must also report Internet access. Any
            // other access level falls through to the last else with the same message.
            if (connection.Type == ConnectionType.Disconnected)
            {
                Respuesta = AppResources.NoInternetConnection;
            }
            else if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    var client = new RestClient(uriString);

                    // Only a Proxy connection type routes the request through the IPv4 proxy
                    // address that the platform reports, with local addresses bypassing it.
                    if (connection.Type == ConnectionType.Proxy)
                    {
                        string proxyAddress = ConnectionManager.GetProxy(AddressFamily.IPv4);
                        client.Proxy = new System.Net.WebProxy(proxyAddress, true);
                    }

                    // The timeout is in milliseconds, so 5000 means five seconds.
                    client.Timeout = 5000;
                    var request = new RestRequest(Method.POST);
                    request.AddHeader("Authorization", "Bearer " + Token);
                    IRestResponse response = client.Execute(request);

                    // A 404 is grouped with 200 and 204, so the body decides the outcome. A body
                    // that deserializes to null counts as OK. Otherwise detailMessage is searched
                    // for "smartlockId" first and then "token", and any other text still counts as
                    // OK.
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

            // The toast is shown on every path, whichever branch set Respuesta.
            Toast.DisplayText(Respuesta);

            // Only an exact match with the OK resource text triggers vibration, so error texts and
            // exception messages never vibrate.
            if (Respuesta == AppResources.OK)
            {
                // Expects a Configuration row named Vibracion. Activo turns vibration on, and
                // Value holds seconds with a dot as the decimal separator, e.g. "0.5" gives 500 ms.
                Activado = dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Activo;
                if (Activado)
                {
                    Segundos = Convert.ToDouble(dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Value, CultureInfo.InvariantCulture);
                    Vibration.Vibrate(TimeSpan.FromSeconds(Segundos));
                }
            }
        }

        /// <summary>
        /// Gathers the device id and token, then calls SolnetraAction with the unlock URI. Any
        /// exception before the call, such as a parse failure, is shown as a toast and no request
        /// is sent.
        /// </summary>
        void ClickButtonLockerUnlock()
        {
            try
            {
                string Tipo = "";

                // Picks the first Seleccionado row whose Tipo is neither "1" nor "2". The same
                // query runs again for Value and for Tipo, so both reads rely on it returning the
                // same first row.
                if (dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2") != null)
                {
                    LockerID = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2").Value;
                    Tipo = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2").Tipo;
                }
                else
                {
                    // With no matching row, Tipo and LockerID both stay empty. long.Parse then
                    // throws FormatException on the empty string, and the catch toasts it.
                    LockerID = "";
                }

                if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token") != null)
                    Token = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token").Value;
                else
                    Token = "";

                // The Tipo digits come first, followed by the stored value with spaces removed,
                // all read as hex. Tipo "3" with value "AB CD" gives "3ABCD" = 240589.
                var smartlockId = long.Parse(Tipo + LockerID.Replace(" ", ""), NumberStyles.HexNumber);

                // The path takes the decimal form of the parsed number, followed by the unlock
                // action.
                Uri Enlace = new Uri("https://api.solnetra.io/smartlock/" + smartlockId.ToString() + "/action/unlock");
                SolnetraAction(Enlace);
            }
            catch (Exception Ex)
            {
                Toast.DisplayText(Ex.Message);
            }
        }

        /// <summary>
        /// Follows the same steps as ClickButtonLockerUnlock and differs only in the lock action at
        /// the end of the path.
        /// </summary>
        void ClickButtonLockerLock()
        {
            try
            {
                string Tipo = "";

                if (dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2") != null)
                {
                    LockerID = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2").Value;
                    Tipo = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2").Tipo;
                }
                else
                {
                    LockerID = "";
                }

                if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token") != null)
                    Token = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token").Value;
                else
                    Token = "";

                var smartlockId = long.Parse(Tipo + LockerID.Replace(" ", ""), NumberStyles.HexNumber);

                // Same id as in the unlock handler. Only the trailing action segment changes to
                // lock.
                Uri Enlace = new Uri("https://api.solnetra.io/smartlock/" + smartlockId.ToString() + "/action/lock");
                SolnetraAction(Enlace);
            }
            catch (Exception Ex)
            {
                Toast.DisplayText(Ex.Message);
            }
        }
    }
}
