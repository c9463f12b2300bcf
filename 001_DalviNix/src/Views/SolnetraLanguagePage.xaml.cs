/*
 * Marks one of four fixed languages active in the "AppConfig" database when the user picks an item
 * from the page's list, then shows a toast. The single connection opened with the page is reused
 * on every selection, and each pick rewrites all four language rows.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DalviNix.Resources;
using DalviNix.Models;
using DalviNix.Services;
using Tizen.Wearable.CircularUI.Forms;

namespace DalviNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SolnetraLanguagePage : ContentPage
    {
        private const string databaseFileName = "AppConfig";
        /// <summary>
        /// Opened once as the page is built, so each selection writes through the same connection.
        /// </summary>
        private readonly SQLite.SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);

        public SolnetraLanguagePage()
        {
            InitializeComponent();
        }

        private void OnListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            Language item = e.SelectedItem as Language;

            // Active is set by comparing names; choosing "Español" stores Active false for rows 1,
            // 3 and 4 and true for row 2.
            Language language = new Language { Id = 1, Name = "English", Value = "en-US", Flag = "uk.png", Active = item.Name == "English" };
            dbConnection.Update(language);

            Language language2 = new Language { Id = 2, Name = "Español", Value = "es-ES", Flag = "es.png", Active = item.Name == "Español" };
            dbConnection.Update(language2);

            Language language3 = new Language { Id = 3, Name = "Français", Value = "fr-FR", Flag = "fr.png", Active = item.Name == "Français" };
            dbConnection.Update(language3);

            Language language4 = new Language { Id = 4, Name = "Deutsch", Value = "de-DE", Flag = "de.png", Active = item.Name == "Deutsch" };
            dbConnection.Update(language4);

            // The toast appears only after all four rows have been written.
            Tizen.Wearable.CircularUI.Forms.Toast.DisplayText(AppResources.RESET);
        }

        private void OnListViewItemTapped(object sender, ItemTappedEventArgs e)
        {
        }
    }
}
