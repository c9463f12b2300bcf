/*
 * Drives a page with two toggle buttons for a remote smart lock. It polls the lock's state over
 * HTTP every two seconds and turns that state into button texts and shared App colors. A button
 * press sends an action picked from the current text. Settings come from the local SQLite
 * database: the selected opener from Seleccionado, and the bearer token and the opener's hex ID
 * from Config. Vibration settings come from Configuration. Polls refresh OpenerName, and each
 * button handler loads Token before calling SolnetraAction.
 */
using DalviNix.Models;
using DalviNix.Resources;
using DalviNix.Services;
using Newtonsoft.Json;
using RestSharp;
using SQLite;
using System;
using System.ComponentModel;
using System.Net;
using System.Timers;
using System.Windows.Input;
using Tizen.Network.Connection;
using Tizen.Wearable.CircularUI.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DalviNix.ViewModels
{
    public class SolnetraRTOViewModel : INotifyPropertyChanged
    {
        //actualizacion de los datos
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The textoRTO and textoCTN setters call this on every assignment without comparing
        /// values, so each poll that writes the same text still notifies bound views.
        /// </summary>
        public void RaisedPropertyChanged(string propiedad)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propiedad));
            }
        }

        //Commandos
        public ICommand ClickButtonCommandRTO { private set; get; }
        /// <summary>
        /// Both commands run their handlers on the calling thread, and the handlers block on the
        /// HTTP call before returning.
        /// </summary>
        public ICommand ClickButtonCommandCTN { private set; get; }

        //Variables de un solo uso
        string OpenerName = "";
        /// <summary>
        /// Holds the ID text from the opener's Config row. Spaces are stripped before it is parsed
        /// as hex.
        /// </summary>
        string OpenerID = "";
        /// <summary>
        /// SolnetraAction sends whatever this holds and does not load it itself, so the caller must
        /// read the Config "Token" row first.
        /// </summary>
        string Token = "";
        /// <summary>
        /// Holds the text of the last outcome. SolnetraAction shows it and compares it with
        /// AppResources.OK to decide whether to vibrate. Polls only store error texts here and do
        /// not show them.
        /// </summary>
        string Respuesta = "";
        /// <summary>
        /// The starting text is neither "RTO OFF" nor a state text, so a press before the first
        /// poll sends action "2".
        /// </summary>
        string TextoRTO = "RTO";
        public string textoRTO
        {
            get { return TextoRTO; }
            set
            {
                TextoRTO = value;
                RaisedPropertyChanged("textoRTO");
            }
        }
        string TextoCTN = "CTN";

        public string textoCTN
        {
            get { return TextoCTN; }
            set
            {
                TextoCTN = value;
                RaisedPropertyChanged("textoCTN");
            }
        }

        //SQLite
        const string databaseFileName = "AppConfig";
        /// <summary>
        /// A single connection, opened when the view model is built, serves every query in this
        /// class.
        /// </summary>
        readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);

        //Actualizar Timer
        System.Timers.Timer aTimer = new System.Timers.Timer();
        /// <summary>
        /// Vibration length in seconds, reloaded from Configuration after each successful action.
        /// </summary>
        double Segundos = 0;
        /// <summary>
        /// Reloaded from the Configuration "Vibracion" row after each successful action.
        /// </summary>
        bool Activado = false;

        public SolnetraRTOViewModel()
        {
            ClickButtonCommandRTO = new Command(() => { ClickButtonRTO(); });
            ClickButtonCommandCTN = new Command(() => { ClickButtonCTN(); });

            // FindWithQuery returns null when no row matches, so this line needs a Seleccionado
            // row with Tipo "2" to exist.
            OpenerName = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2").Name;

            //Timer actualizar cada 2 segundos; the next wait starts only when a poll has ended
            aTimer.Elapsed += (e,u) => { SolnetraEstado(); aTimer.Start(); };
            // Because the handler restarts the timer only after it returns, polls never overlap. A
            // poll that waits out the 5000 ms HTTP timeout stretches the cycle to about seven
            // seconds.
            aTimer.AutoReset = false;
            aTimer.Interval = 2000;
            aTimer.Enabled = true;
            aTimer.Start();
        }

        /// <summary>
        /// Runs on a timer thread. It reloads the opener and token, fetches the lock's state and
        /// maps state and mode to texts and colors. A missing token or opener row shows a toast.
        /// Network and HTTP failures only set Respuesta.
        /// </summary>
        public void SolnetraEstado()
        {
            // The opener chosen with the page's arrows since this view model was built.
            OpenerName = dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2")?.Name ?? "";
            // A missing token row stops the poll before any request, and the toast repeats on
            // every cycle.
            if(dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token") != null)
            {
                Token = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token").Value;
                if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", OpenerName) != null)
                {
                    OpenerID = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", OpenerName).Value;
                    // The prefix "2" is fixed here. For example, ID "1A 2B" becomes "21A2B", which
                    // parses as hex to 137771, and that number forms the request path.
                    long smartlockId = Int64.Parse("2" + OpenerID.Replace(" ", ""), System.Globalization.NumberStyles.HexNumber);
                    Uri uriString = new Uri("https://api.solnetra.io/smartlock/" + smartlockId.ToString());
                    ConnectionItem Conn = ConnectionManager.CurrentConnection;
                    // Two checks run in turn: the Tizen connection type, then Xamarin.Essentials'
                    // report of Internet access. Both must pass before a request is sent.
                    if (Conn.Type == ConnectionType.Disconnected)
                    {
                        Respuesta = AppResources.NoInternetConnection;
                    }
                    else
                    {
                        if (Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
                        {
                            try
                            {
                                var client = new RestClient(uriString);
                                // Only Ethernet connections go through the system's IPv4 proxy.
                                // WebProxy's second argument bypasses the proxy for local
                                // addresses.
                                if (Conn.Type == ConnectionType.Ethernet)
                                {
                                    string proxyAddress = ConnectionManager.GetProxy(Tizen.Network.Connection.AddressFamily.IPv4);
                                    client.Proxy = new WebProxy(proxyAddress, true);
                                }
                                // Keeps a blocked request from holding back the next poll for more
                                // than five seconds.
                                client.Timeout = 5000;
                                var request = new RestRequest(Method.GET);
                                request.AddHeader("Authorization", "Bearer " + Token);
                                var response = client.Execute(request);
                                // 204 and 404 replies are parsed like a 200. An empty body
                                // deserializes to null and ends in GenericError.
                                if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.NoContent || response.StatusCode == System.Net.HttpStatusCode.NotFound)
                                {
                                    var result = JsonConvert.DeserializeObject<JResponse>(response.Content);
                                    if (result == null)
                                    {
                                        Respuesta = AppResources.GenericError;
                                    }
                                    else
                                    {
                                        // States other than "1" and "3" change nothing, so the
                                        // buttons keep the texts and colors from the last matching
                                        // poll.
                                        switch (result.state.state)
                                        {
                                            case "1":
                                                //Estado 1 = Puerta desbloqueada
                                                if (result.state.mode == "2")
                                                {
                                                    //modo 2 = continuous mode = host down
                                                    textoRTO = "RTO OFF";
                                                    textoCTN = "CTN OFF";
                                                    // These are shared static fields on App, written
                                                    // from this timer thread.
                                                    App.colorRTO = Color.LightGreen;
                                                    App.colorCTN = Color.LightGreen;
                                                }
                                                else
                                                {
                                                    textoRTO = "RTO OFF";
                                                    textoCTN = "CTN ON";
                                                    App.colorRTO = Color.LightGreen;
                                                    App.colorCTN = Color.LightCoral;
                                                }
                                                break;
                                            case "3":
                                                //Estado 3 = RTO Activado
                                                if (result.state.mode == "2")
                                                {
                                                    //modo 2 = continuous mode = host down
                                                    //No se muestra la cuenta a tras para no actualizar eternamente
                                                    if (textoRTO != "RTO ON - 0")
                                                    {
                                                        // The whole minutes left: 12 min 30 s gives "RTO ON -
                                                        // 12", and 1 h 05 min gives "RTO ON - 65". Once the
                                                        // text reads "RTO ON - 0", it stops changing while
                                                        // this state lasts.
                                                        TimeSpan difference = Convert.ToDateTime(result.state.ringToOpenEnd) - DateTime.UtcNow;
                                                        textoRTO = "RTO ON - " + (int)difference.TotalMinutes;
                                                        textoCTN = "CTN OFF";
                                                    }
                                                    App.colorRTO = Color.LightCoral;
                                                    App.colorCTN = Color.LightGreen;
                                                }
                                                else
                                                {
                                                    // The timer value is divided in whole numbers by 60.
                                                    // For example, "300" gives "RTO ON 5" and "90" gives
                                                    // "RTO ON 1". A value that is not numeric throws,
                                                    // and the catch below stores the message.
                                                    textoRTO = "RTO ON " + (Convert.ToInt32(result.state.ringToOpenTimer) / 60);
                                                    textoCTN = "CTN ON";
                                                    App.colorRTO = Color.LightCoral;
                                                    App.colorCTN = Color.LightCoral;
                                                }
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other status, such as 401, stores the server's reason
                                    // phrase in place of a resource text.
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
                    }
                }
                else
                {
                    // The opener name from Seleccionado has no Config row of its own, so no ID can
                    // be built.
                    Toast.DisplayText(AppResources.smartlockIdError);
                }
            }
            else
            {
                Toast.DisplayText(AppResources.EnterToken);
            }
        }
        /// <summary>
        /// Posts one action code to the given action URI using the Token field, then shows the
        /// outcome as a toast. When the outcome is OK and vibration is on, it also vibrates. The
        /// only caller-side precondition is that Token has already been loaded.
        /// </summary>
        public void SolnetraAction(Uri uriString, string accion)
        {
            ConnectionItem Conn = ConnectionManager.CurrentConnection;
            if (Conn.Type == ConnectionType.Disconnected)
            {
                Respuesta = AppResources.NoInternetConnection;
            }
            else
            {
                if (Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
                {
                    try
                    {
                        var client = new RestClient(uriString);
                        if (Conn.Type == ConnectionType.Ethernet)
                        {
                            string proxyAddress = ConnectionManager.GetProxy(Tizen.Network.Connection.AddressFamily.IPv4);
                            client.Proxy = new WebProxy(proxyAddress, true);
                        }
                        client.Timeout = System.Threading.Timeout.Infinite;
                        var request = new RestRequest(Method.POST);
                        request.AddHeader("Authorization", "Bearer " + Token);
                        // The body holds the chosen action code and a fixed option of "0".
                        JAccion parameter = new JAccion { action = accion, option = "0" };
                        request.AddJsonBody(parameter);
                        //No esperes si ya se ha activado, daba avisos raros
                        request.Timeout = 5000;
                        var response = client.Execute(request);
                        if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.NoContent || response.StatusCode == System.Net.HttpStatusCode.NotFound)
                        {
                            // An empty reply body, as with a 204, deserializes to null. That
                            // counts as success and triggers an immediate poll, so the button
                            // texts follow the new state without waiting for the timer.
                            var result = JsonConvert.DeserializeObject<JOrdenResponse>(response.Content);
                            if (result == null)
                            {
                                Respuesta = AppResources.OK;
                                SolnetraEstado();
                            }
                            else
                            {
                                // The reply's detailMessage is searched for "smartlockId" first
                                // and then for "token". Any other message is counted as success.
                                if (result.detailMessage.Contains("smartlockId"))
                                {
                                    Respuesta = AppResources.smartlockIdError;
                                }
                                else if (result.detailMessage.Contains("token"))
                                {
                                    Respuesta = AppResources.tokenError;
                                }
                                else
                                {
                                    //En caso de que no se hubiera superado el try esto significa que si ha funcionado, hubiera saltado excepcion
                                    Respuesta = AppResources.OK;
                                }
                            }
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
            }
            // The toast shows on every path, the OK case included, so each press gives visible
            // feedback.
            Toast.DisplayText(Respuesta);

            if (Respuesta == AppResources.OK)
            {
                //VIBRACION
                Activado = dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Activo;
                if (Activado)
                {
                    // Value holds the duration in seconds, with a dot as the decimal separator:
                    // "0.5" gives 500 ms.
                    Segundos = System.Convert.ToDouble(dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Value, System.Globalization.CultureInfo.InvariantCulture);
                    Vibration.Vibrate(TimeSpan.FromSeconds(Segundos));
                }
            }
        }
        /// <summary>
        /// Toggles the first button. It reloads the token and opener ID, builds the action URI and
        /// picks the action from the current text.
        /// </summary>
        private void ClickButtonRTO()
        {
            if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token") != null)
            {
                Token = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token").Value;
                if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", OpenerName) != null)
                {
                    OpenerID = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", OpenerName).Value;
                    // Unlike the poll, which uses a fixed "2", this prefix comes from the opener
                    // row's Tipo. For example, Tipo "2" with ID "1A 2B" gives "21A2B", which is
                    // 137771.
                    long smartlockId = Int64.Parse(dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", OpenerName).Tipo + OpenerID.Replace(" ", ""), System.Globalization.NumberStyles.HexNumber);
                    Uri uriString = new Uri("https://api.solnetra.io/smartlock/" + smartlockId.ToString() + "/action");

                    // Only the exact text "RTO OFF" sends "1". "RTO ON - 12", "RTO ON 5" and the
                    // starting "RTO" all send "2".
                    if (TextoRTO == "RTO OFF")
                    {
                        SolnetraAction(uriString, "1");
                    }
                    else
                    {
                        SolnetraAction(uriString, "2");
                    }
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
        /// <summary>
        /// Works the same way as ClickButtonRTO for the second button, with its own pair of action
        /// codes.
        /// </summary>
        private void ClickButtonCTN()
        {
            if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token") != null)
            {
                Token = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", "Token").Value;
                if (dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", OpenerName) != null)
                {
                    OpenerID = dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", OpenerName).Value;
                    long smartlockId = Int64.Parse(dbConnection.FindWithQuery<Config>("select * from Config where Name = ?", OpenerName).Tipo + OpenerID.Replace(" ", ""), System.Globalization.NumberStyles.HexNumber);
                    Uri uriString = new Uri("https://api.solnetra.io/smartlock/" + smartlockId.ToString() + "/action");

                    // Only the exact text "CTN OFF" sends "6". "CTN ON" and the starting "CTN"
                    // send "7".
                    if (TextoCTN == "CTN OFF")
                    {
                        SolnetraAction(uriString, "6");
                    }
                    else
                    {
                        SolnetraAction(uriString, "7");
                    }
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
