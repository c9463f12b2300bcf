/*
 * Lets the user set and save a vibration setting kept in one "Vibracion" row of a local SQLite
 * configuration database. The constructor reads that row into the seconds and enabled fields and
 * shows them on the stepper and switch. The toggle and stepper handlers keep the fields current,
 * and the save handler writes them back, shows a confirmation toast and, when enabled, vibrates
 * once for the chosen length.
 */
using DalviNix.Models;
using DalviNix.Resources;
using DalviNix.Services;
using DalviNix.ViewModels;
using SQLite;
using System;
using Tizen.Wearable.CircularUI.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;
using Xamarin.Forms.Xaml;

namespace DalviNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SolnetraConfigurationPage : ContentPage
    {
        private const string databaseFileName = "AppConfig";
        /// <summary>
        /// Opened when the page is built, and used by both the load in the constructor and the save
        /// handler.
        /// </summary>
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);
        private double Segundos;
        private bool Activado;
        public SolnetraConfigurationPage ()
        {
            InitializeComponent();

            this.bottomConfigurationSave.On<Xamarin.Forms.PlatformConfiguration.Tizen>().SetStyle("bottom");

            // Reads the "Vibracion" row that save overwrites; if the row is absent FindWithQuery
            // yields null and the constructor throws. Value is stored as text, so it must parse as
            // a number, with a dot as the decimal separator.
            Segundos = Convert.ToDouble(dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Value, System.Globalization.CultureInfo.InvariantCulture);
            this.stepSegundos.Value = Segundos;

            Activado = dbConnection.FindWithQuery<Configuration>("SELECT * FROM Configuration WHERE Name = ?", "Vibracion").Activo;
            this.chkVibracion.IsToggled = Activado;
        }

        private void OnToggled(object sender, ToggledEventArgs e)
        {
            // Edits only change these fields; nothing reaches the database until save is pressed.
            Activado = e.Value;
        }

        private void OnStepperValueChanged(object sender, ValueChangedEventArgs e)
        {
            Segundos = e.NewValue;
        }

        private void OnbottomConfigurationSaveClicked(object sender, EventArgs e)
        {
            // Builds a whole new record with a fixed Id of 1 from the current fields, so the
            // update replaces every column rather than editing the loaded record.
            var configuracion = new Configuration()
            {
                Id = 1,
                Name = "Vibracion",
                Value = Segundos.ToString(),
                Activo = Activado
            };
            dbConnection.Update(configuracion);
            Toast.DisplayText(AppResources.OK);
            // Vibrating right away lets the user feel the saved length; for example, a stepper
            // value of 2 gives a two-second pulse. Errors are swallowed, so the row is already
            // saved and the toast already shown.
            if (Activado)
            {
                try
                {
                    Vibration.Vibrate(TimeSpan.FromSeconds(Segundos));
                }
                catch (FeatureNotSupportedException)
                {
                    // Feature not supported on device
                }
                catch (Exception)
                {
                    // Other error has occurred.
                }
            }  
        }
    }
}
