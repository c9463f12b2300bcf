/*
 * Lets the user step left and right through the Config rows of type "2", shows the current row's
 * Name in a label, and writes the choice to the Seleccionado table using the Id of its first type
 * "2" row. The constructor loads both lists once from the local SQLite database. Both click
 * handlers share clickTotal as the index into Configs, wrapping at either end, and look the shown
 * Name up again in Config to copy its Tipo and Value.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;
using DalviNix.ViewModels;
using Xamarin.Forms.Xaml;
using DalviNix.Services;
using DalviNix.Models;
using SQLite;

namespace DalviNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SolnetraRTOPage : ContentPage
    {
        /// <summary>
        /// The initializer can use databaseFileName although it is declared later, because a const
        /// is fixed at compile time.
        /// </summary>
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);

        private int clickTotal;
        private const string databaseFileName = "AppConfig";

        public IList<Config> Configs { get; private set; }
        public IList<Seleccionado> Seleccionados { get; private set; }

        public SolnetraRTOPage()
        {
            InitializeComponent();
            bottomRTO.On<Xamarin.Forms.PlatformConfiguration.Tizen>().SetStyle("bottom");
            bottomCTN.On<Xamarin.Forms.PlatformConfiguration.Tizen>().SetStyle("bottom");
            clickTotal = 0;

            Configs = new List<Config>();
            Seleccionados = new List<Seleccionado>();


            // If no type "2" row exists, a single blank placeholder is added instead, so Configs
            // always holds at least one entry and index 0 is valid.
            if (dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Tipo = ?", "2") != null)
            {
                this.Configs = dbConnection.Query<Config>("SELECT * FROM Config WHERE Tipo = '2' ORDER BY Id ASC");

            }
            else
            {
                var config = new Config();
                config.Id = 0;
                config.Tipo = "";
                config.Name = "";
                config.Value = "";
                this.Configs.Add(config);
            }
            // The arrows only show when there is more than one entry to step through.
            flechaDerecha.IsVisible = Configs.Count > 1;
            flechaIzquierda.IsVisible = Configs.Count > 1;


            if (dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2") != null)
            {
                this.Seleccionados = dbConnection.Query<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = '2' ORDER BY Id ASC");
                // The label starts from the stored selection's Name, while clickTotal still starts
                // at 0, so the first press steps from the first Config entry.
                label.Text = Seleccionados[clickTotal].Name ?? "";



            }
            else
            {
                var seleccionado = new Seleccionado();
                seleccionado.Id = 0;
                seleccionado.Tipo = "";
                seleccionado.Name = "";
                seleccionado.Value = "";
                this.Seleccionados.Add(seleccionado);
                // Without a stored selection, the label shows the first Config entry's Name, which
                // is empty text for the placeholder.
                label.Text = Configs[clickTotal].Name ?? "";
            }


        }

        private void OnImageButtonClickedRight(object sender, EventArgs e)
        {
            // Example: with three entries, a press at index 2 wraps to 0.
            if (clickTotal < Configs.Count - 1)
            {

                clickTotal++;
            }
            else
            {

                clickTotal = 0;
            }

            // The index moves first, so each press displays and stores the entry it steps to.
            label.Text = Configs[clickTotal].Name ?? "";

            //Update
            var seleccionado = new Seleccionado
            {
                Id = Seleccionados[0].Id,
                Name = label.Text,
                Tipo = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Tipo,
                Value = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Value

            };
            // Save changes to the database
            dbConnection.Update(seleccionado);
        }

        /// <summary>
        /// This mirrors the right-hand handler: stepping left from 0 wraps to the last index, which
        /// is 2 with three entries, and then the same lookup and Update run.
        /// </summary>
        private void OnImageButtonClickedLeft(object sender, EventArgs e)
        {
            if (clickTotal > 0)
            {

                clickTotal--;
            }
            else
            {

                clickTotal = Configs.Count - 1;
            }

            label.Text = Configs[clickTotal].Name ?? "";

            //Update
            var seleccionado = new Seleccionado
            {
                Id = Seleccionados[0].Id,
                Name = label.Text,
                Tipo = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Tipo,
                Value = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Value

            };
            // Save changes to the database
            dbConnection.Update(seleccionado);
        }
    }
}
