/*
 * A page that lets the user step through the stored Config entries with two arrow buttons and
 * saves the entry on show as the selection. The constructor loads Config and Seleccionado rows
 * whose Tipo is neither "1" nor "2" from the "AppConfig" database, and puts in one blank
 * placeholder when none match. Both click handlers share clickTotal as the index into Configs,
 * move it with wraparound, show that entry's Name, and write the matching Tipo and Value into the
 * row keyed by Seleccionados[0].Id.
 */
using System;
using System.Collections.Generic;
using DalviNix.Models;
using DalviNix.Services;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;
using Xamarin.Forms.Xaml;

namespace DalviNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SolnetraLockPage : ContentPage
    {
        /// <summary>
        /// Index into Configs of the entry on show; both handlers keep it within 0 to Configs.Count
        /// - 1.
        /// </summary>
        int clickTotal;

        const string databaseFileName = "AppConfig";
        /// <summary>
        /// One connection, opened when the page is built and used by the constructor and both
        /// handlers.
        /// </summary>
        readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);

        public IList<Config> Configs { get; private set; }
        public IList<Seleccionado> Seleccionados { get; private set; }

        public SolnetraLockPage()
        {
            InitializeComponent();

            bottomLockerLock.On<Xamarin.Forms.PlatformConfiguration.Tizen>().SetStyle("bottom");
            bottomLockerUnlock.On<Xamarin.Forms.PlatformConfiguration.Tizen>().SetStyle("bottom");

            clickTotal = 0;

            Configs = new List<Config>();
            Seleccionados = new List<Seleccionado>();

            // FindWithQuery only tests whether any matching row exists; the full list is then
            // loaded in Id order, so arrow steps follow ascending Id.
            if (dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Tipo <> ? AND Tipo <> ?", "1", "2") != null)
            {
                Configs = dbConnection.Query<Config>("SELECT * FROM Config WHERE Tipo <> '1' AND Tipo <> '2' ORDER BY Id ASC");
            }
            else
            {
                // The placeholder keeps Configs non-empty, so Configs[clickTotal] at index 0 stays
                // valid.
                var tmpConfig = new Config
                {
                    Id = 0,
                    Tipo = "",
                    Name = "",
                    Value = "",
                };
                Configs.Add(tmpConfig);
            }

            // The arrows show only when there is more than one entry to step through.
            flechaDerecha.IsVisible = Configs.Count > 1; flechaIzquierda.IsVisible = Configs.Count > 1;

            if (dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> ? AND Tipo <> ?", "1", "2") != null)
            {
                Seleccionados = dbConnection.Query<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo <> '1' AND Tipo <> '2' ORDER BY Id ASC");
                // The label starts from the stored selection, but clickTotal still starts at 0, so
                // the first arrow press moves from Configs entry 0.
                label.Text = Seleccionados[clickTotal].Name ?? "";
            }
            else
            {
                var tmpSeleccionado = new Seleccionado
                {
                    Id = 0,
                    Tipo = "",
                    Name = "",
                    Value = "",
                };
                Seleccionados.Add(tmpSeleccionado);
                // With no stored selection, the label shows the first config's name, which is
                // blank for the placeholder.
                label.Text = Configs[clickTotal].Name ?? "";
            }
        }

        /// <summary>
        /// Advances, then shows the entry at the new index and stores it as the selection. With 3
        /// configs and clickTotal 2, the index wraps to 0 and the label shows entry 0.
        /// </summary>
        void OnImageButtonClickedRight(object sender, EventArgs e)
        {
            if (clickTotal < Configs.Count - 1)
            {
                clickTotal += 1;
            }
            else
            {
                clickTotal = 0;
            }
            label.Text = Configs[clickTotal].Name ?? "";
            var tmpSeleccionado = new Seleccionado
            {
                Id = Seleccionados[0].Id,
                Name = label.Text,
                Tipo = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Tipo,
                Value = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Value,
            };
            // SQLite-net updates the row by primary key, so this rewrites the selection row that
            // the page shows and the lock view model reads.
            dbConnection.Update(tmpSeleccionado);
        }

        /// <summary>
        /// Mirror of the right handler: it steps back and wraps from 0 to the last index, so with 3
        /// configs and clickTotal 0 it moves to 2.
        /// </summary>
        void OnImageButtonClickedLeft(object sender, EventArgs e)
        {
            if (clickTotal > 0)
            {
                clickTotal -= 1;
            }
            else
            {
                clickTotal = Configs.Count - 1;
            }
            label.Text = Configs[clickTotal].Name ?? "";
            // Tipo and Value come from a Config row whose Name equals the label text, so entries
            // are matched by name, not by index.
            var tmpSeleccionado = new Seleccionado
            {
                Id = Seleccionados[0].Id,
                Name = label.Text,
                Tipo = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Tipo,
                Value = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Value,
            };
            dbConnection.Update(tmpSeleccionado);
        }
    }
}
