/*
 * Builds the four-entry menu list with localized names from AppResources. Three icons are fixed
 * image file names. The language entry uses the Flag of the Language row marked Active, read once
 * when the view model is built.
 */
using DalviNix.Models;
using DalviNix.Mvvm;
using DalviNix.Resources;
using DalviNix.Services;
using SQLite;
using System.Collections.Generic;

namespace DalviNix.ViewModels
{
    public class SolnetraMenuViewModel : BaseViewModel
    {
        const string databaseFileName = "AppConfig";
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);
        public IList<Option> Options { get; private set; }
        public SolnetraMenuViewModel()
        {
            Options = new List<Option>
          {
              new Option { Name = AppResources.OptionDevice , Icon = "opener100.png" } ,
              new Option { Name = AppResources.OptionLanguage , Icon = dbConnection.FindWithQuery<Language>("select * from Language where Active = ?", true).Flag } ,
              new Option { Name = AppResources.OptionConfiguration , Icon = "configuration.png" } ,
              new Option { Name = AppResources.OptionAbout , Icon = "Information.png" }
          };
        }
    }
}
