/*
 * Lets the user cycle through stored Config rows of Tipo "2" with arrow buttons, showing each
 * row's Name and saving it as the Seleccionado choice. The constructor loads both tables, adding
 * one blank row to each list when no rows match, so index 0 always exists. Both handlers move the
 * shared clickTotal index around Configs, then overwrite the first Seleccionado row with the
 * matching Config's fields.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;
using DalviNix.Models;
using DalviNix.Services;
using DalviNix.Resources;

namespace DalviNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SolnetraOpenerPage : ContentPage
    {
        /// <summary>
        /// Index into Configs of the shown row; it starts at 0 even when the label shows a stored
        /// choice, so the first press steps on from the first Config row.
        /// </summary>
        int clickTotal;
        private const string databaseFileName = "AppConfig";
        public IList<Config> Configs { get; private set; }
        private readonly SQLite.SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);
        public IList<Seleccionado> Seleccionados { get; private set; }
        public SolnetraOpenerPage()
        {
            InitializeComponent();
            bottomOpenerUnlock.On<Xamarin.Forms.PlatformConfiguration.Tizen>().SetStyle("bottom");
            clickTotal = 0;
            Configs = new List<Config>();
            Seleccionados = new List<Seleccionado>();
            // Only rows with Tipo "2" are listed, in Id order.
            if (dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Tipo = ?", "2") != null) Configs = dbConnection.Query<Config>("SELECT * FROM Config WHERE Tipo = '2' ORDER BY Id ASC");
            else { var config = new Config { Id = 0, Tipo = "", Name = "", Value = "" }; Configs.Add(config); }
            // The arrows appear only with two or more rows.
            flechaDerecha.IsVisible = Configs.Count > 1;
            flechaIzquierda.IsVisible= Configs.Count > 1;
            if (dbConnection.FindWithQuery<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = ?", "2") != null)
            {
                Seleccionados = dbConnection.Query<Seleccionado>("SELECT * FROM Seleccionado WHERE Tipo = '2' ORDER BY Id ASC");
                // A stored choice takes priority over the first Config name for the initial label.
                label.Text = Seleccionados[clickTotal].Name ?? "";
            }
            else
            {
                var seleccionado = new Seleccionado { Id = 0, Tipo = "", Name = "", Value = "" }; Seleccionados.Add(seleccionado);
                label.Text = Configs[clickTotal].Name ?? "";
            }
        }
        void OnImageButtonClickedRight(object sender, System.EventArgs e)
        {
            // Wraps around: with three rows, index 2 steps to 0.
            if (clickTotal < Configs.Count - 1) clickTotal++;
            else clickTotal = 0;
            // The index moves first, so each press shows and saves the device it steps to.
            label.Text = Configs[clickTotal].Name ?? "";
            // The Seleccionado row takes the Name, Tipo and Value of the Config row matching the
            // shown name, and Update rewrites the stored choice that the page shows.
            Seleccionado seleccionado = new Seleccionado { Id = Seleccionados[0].Id, Name = label.Text, Tipo = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Tipo, Value = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Value };
            dbConnection.Update(seleccionado);
        }
        void OnImageButtonClickedLeft(object sender, System.EventArgs e)
        {
            // Wraps the other way: with three rows, index 0 steps to 2.
            if (clickTotal > 0) clickTotal--;
            else clickTotal = Configs.Count - 1;
            label.Text = Configs[clickTotal].Name ?? "";
            // This does the same write as the right arrow, querying the Config row by the shown
            // Name once for Tipo and once for Value.
            Seleccionado seleccionado = new Seleccionado { Id = Seleccionados[0].Id, Name = label.Text, Tipo= dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Tipo, Value = dbConnection.FindWithQuery<Config>("SELECT * FROM Config WHERE Name = ?", label.Text).Value };
            dbConnection.Update(seleccionado);
        }
    }
}
