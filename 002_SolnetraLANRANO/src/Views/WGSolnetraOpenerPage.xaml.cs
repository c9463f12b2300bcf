/*
 * Shows on one label the name of a Config row with Tipo '2' from the AppConfig SQLite database,
 * and lets two arrow buttons cycle through those rows with wraparound. The constructor loads the
 * Config list and any saved Seleccionado rows. Each arrow click moves clickTotal, shows the new
 * name, and writes that name with its Config's Tipo and Value into the first Seleccionado row.
 */
using DalviNix.Models;
using SolnetraLANRANO.ViewModels;
using SQLite;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DalviNix.Services;

namespace SolnetraLANRANO.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WGSolnetraOpenerPage : ContentPage
    {
        /// <summary>
        /// Index into Configs. It starts at 0 whichever name the label shows on opening, so the
        /// first click counts from the first Config.
        /// </summary>
        private int clickTotal;
        /// <summary>
        /// A field initializer runs before the constructor body that reads from this connection.
        /// </summary>
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);
        private const string databaseFileName = "AppConfig";

        public IList<Config> Configs { get; private set; }
        public IList<Seleccionado> Seleccionados { get; private set; }

        public WGSolnetraOpenerPage()
        {

            InitializeComponent();
            Xamarin.Forms.PlatformConfiguration.TizenSpecific.VisualElement.SetStyle(bottomOpenerUnlock.On<Xamarin.Forms.PlatformConfiguration.Tizen>(), "bottom");
            clickTotal = 0;

            Configs = new List<Config>();
            Seleccionados = new List<Seleccionado>();
            // With no matching rows, a blank placeholder is added so that Configs[clickTotal]
            // below stays in range.
            if (dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Tipo = ?", "2") != null)
            {
                Configs = dbConnection.Query<Config>("SELECT * FROM Config WHERE Tipo = '2' ORDER BY Id ASC");
            }
            else
            {
                var config = new Config { Id = 0, Tipo = "", Name = "", Value = "" };
                Configs.Add(config);
            }
            // With a single entry, stepping would always land back on index 0.
            flechaDerecha.IsVisible = Configs.Count > 1;
            flechaIzquierda.IsVisible = Configs.Count > 1;
            // A saved Seleccionado takes priority for the label. Otherwise a placeholder with Id 0
            // is added so that Seleccionados[0] exists for the click handlers.
            if (dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2") != null)
            {
                Seleccionados = dbConnection.Query<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = '2' ORDER BY Id ASC");
                label.Text = Seleccionados[clickTotal].Name ?? "";
            }
            else
            {
                var seleccionado = new Seleccionado { Id = 0, Tipo = "", Name = "", Value = "" };
                Seleccionados.Add(seleccionado);
                label.Text = Configs[clickTotal].Name ?? "";
            }
        }

        private async void NavigateMain_OnClicked(object sender, EventArgs e)
        {
            // Pushes a new MainPage onto the stack on every click.
            await Navigation.PushAsync(new MainPage());
        }

        private void OnImageButtonClickedRight(object sender, EventArgs e)
        {
            // Wraps past the end: with three Configs, index 2 steps to 0.
            if (clickTotal < Configs.Count - 1)
            {
                clickTotal++;
            }
            else
            {
                clickTotal = 0;
            }

            // The index moves first, so each click displays the position it steps to.
            label.Text = Configs[clickTotal].Name ?? "";

            // Tipo and Value come from two separate queries on the shown name, and each takes the
            // first Config with that name whatever its Tipo.
            var seleccionado = new Seleccionado
            {
                Id = Seleccionados[0].Id,
                Name = label.Text,
                Tipo = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Tipo,
                Value = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Value

            };
            // SQLite-net Update matches by primary key, so it changes only the Seleccionado row
            // that the page shows on opening and inserts nothing.
            dbConnection.Update(seleccionado);
        }

        private void OnImageButtonClickedLeft(object sender, EventArgs e)
        {
            if (clickTotal > 0)
            {
                clickTotal--;
            }
            else
            {
                // Wraps below zero: with three Configs, index 0 steps to 2.
                clickTotal = Configs.Count - 1;
            }

            label.Text = Configs[clickTotal].Name ?? "";

            var seleccionado = new Seleccionado
            {
                Id = Seleccionados[0].Id,
                Name = label.Text,
                Tipo = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Tipo,
                Value = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Value

            };
            dbConnection.Update(seleccionado);
        }
    }
}
