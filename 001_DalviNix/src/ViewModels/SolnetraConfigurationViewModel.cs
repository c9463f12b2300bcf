/*
 * Loads the Configuration rows from the local SQLite database "AppConfig" into a list for binding,
 * with at least ten entries. The save command is bound to a method with an empty body, so this
 * view model makes no writes.
 */
using DalviNix.Models;
using DalviNix.Mvvm;
using DalviNix.Services;
using SQLite;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Tizen.Wearable.CircularUI.Forms;
using Xamarin.Forms;

namespace DalviNix.ViewModels
{
    public class SolnetraConfigurationViewModel : BaseViewModel
    {
        const string databaseFileName = "AppConfig";
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);
        public IList<Models.Configuration> Configurations { get; private set; }
        public ICommand ClickButtonCommandConfig { get; private set; }
        public ICommand ClickButtonCommandConfigId { get; private set; }
        public string MyStatus { get; set; }
        private bool _isRefreshing;
        public bool IsRefreshing
        {
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
            get { return _isRefreshing; }
        }
        public SolnetraConfigurationViewModel()
        {
            ClickButtonCommandConfig = new Command(() => { ClickButtonSave(); });
            // Ordered by Id. The list returned by Query is extended in place by the padding below.
            Configurations = dbConnection.Query<Models.Configuration>("SELECT * FROM Configuration ORDER BY Id ASC");
            // Empty slots are added up to ten, all inactive. For example, 4 stored rows get slots
            // with Ids 4 to 9.
            for (Int32 i = Configurations.Count; i < 10; i++)
            {
                Models.Configuration item = new Models.Configuration() { Id = i, Tipo = "", Name = "", Value = "", Activo = false, Parameter1 = "", Parameter2 = "" };
                Configurations.Add(item);
            }
        }
        private void ClickButtonSave()
        {            
        }
    }
}
