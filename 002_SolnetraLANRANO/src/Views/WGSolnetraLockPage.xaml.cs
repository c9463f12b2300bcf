/*
 * Shows one Config entry at a time and saves the chosen one as the stored selection. The
 * constructor loads the Config and Seleccionado rows whose Tipo is neither "1" nor "2". If either
 * table has no such rows, it adds a blank placeholder so index 0 always exists. The arrow handlers
 * move a shared index through Configs, wrapping at both ends. Each move overwrites the
 * Seleccionado row with Id Seleccionados[0].Id, using the Name, Tipo and Value of the matching
 * Config.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using SQLite;
using DalviNix.Models;
using DalviNix.Services;
using SolnetraLANRANO.ViewModels;

namespace SolnetraLANRANO.Views
{
    public partial class WGSolnetraLockPage : ContentPage
    {
        //Connect to database
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);

        //Variables
        private int clickTotal;

        //Strings
        private const string databaseFileName = "AppConfig";

        //Lists
        public IList<Config> Configs { get; private set; }
        /// <summary>
        /// Only element 0 is used after loading; its Id picks the row that every arrow click
        /// overwrites.
        /// </summary>
        public IList<Seleccionado> Seleccionados { get; private set; }

        public WGSolnetraLockPage()
        {
            InitializeComponent();

            bottomLockerLock.On<Xamarin.Forms.PlatformConfiguration.Tizen>().SetStyle("bottom");
            bottomLockerUnlock.On<Xamarin.Forms.PlatformConfiguration.Tizen>().SetStyle("bottom");

            //Start
            clickTotal = 0;

            //Initialize lists
            Configs = new List<Config>();
            Seleccionados = new List<Seleccionado>();

            //Initialize
            if (dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Tipo <> ? AND Tipo <> ?", "1", "2") != null)
            {
                Configs = dbConnection.Query<Config>("SELECT * FROM Config WHERE Tipo <> '1' AND Tipo <> '2' ORDER BY Id ASC");
            }
            else
            {
                // The blank placeholder keeps Configs non-empty, so index 0 stays in range for the
                // label and both arrow handlers.
                Config config = new Config {Id = 0, Tipo = "", Name = "", Value = ""};
                Configs.Add(config);
            }
            // The arrows are hidden when there is a single entry, placeholder included, since
            // cycling could not change anything.
            flechaDerecha.IsVisible = Configs.Count > 1;
            flechaIzquierda.IsVisible = Configs.Count > 1;
            if (dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2") != null)
            {
                Seleccionados = dbConnection.Query<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> '1' AND Tipo <> '2' ORDER BY Id ASC");
                // A stored selection takes priority for the label. clickTotal still starts at 0,
                // so the first right click shows Configs[1] whatever the label held.
                label.Text = Seleccionados[clickTotal].Name ?? "";
            }
            else
            {
                Seleccionado seleccionado = new Seleccionado {Id = 0, Tipo = "", Name = "", Value = ""};
                Seleccionados.Add(seleccionado);
                // With no stored selection, the label starts on the first Config name, which is
                // empty for the placeholder.
                label.Text = Configs[clickTotal].Name ?? "";
            }
        }

        /// <summary>
        /// Pushes a fresh MainPage onto the navigation stack on every click.
        /// </summary>
        private async void NavigateMain_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new MainPage());
        }

        private void OnImageButtonClickedRight(object sender, EventArgs e)
        {
            // Wraps forward: with three configs, index 2 goes back to 0.
            if (clickTotal < Configs.Count - 1)
            {
                clickTotal++;
            }
            else
            {
                clickTotal = 0;
            }

            // The label takes the entry at the index just reached.
            label.Text = Configs[clickTotal].Name ?? "";

            // Tipo and Value come from the Config row whose Name equals the label text. If several
            // rows share that name, FindWithQuery takes the first match.
            Seleccionado updateSelected = new Seleccionado
            {
                Id = Seleccionados[0].Id,
                Name = label.Text,
                Tipo = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Tipo,
                Value = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Value
            };
            // SQLite-net matches the row by primary key, so this changes the Seleccionado row that
            // the page shows on opening.
            dbConnection.Update(updateSelected);
        }
        private void OnImageButtonClickedLeft(object sender, EventArgs e)
        {
            // Wraps backward: with three configs, index 0 goes to 2.
            if (clickTotal > 0)
            {
                clickTotal--;
            }
            else
            {
                clickTotal = Configs.Count - 1;
            }

            label.Text = Configs[clickTotal].Name ?? "";

            Seleccionado updateSelected = new Seleccionado
            {
                Id = Seleccionados[0].Id,
                Name = label.Text,
                Tipo = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Tipo,
                Value = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Value
            };
            // Writes to the same row, by the same lookup, as the right-arrow handler.
            dbConnection.Update(updateSelected);
        }
    }
}
