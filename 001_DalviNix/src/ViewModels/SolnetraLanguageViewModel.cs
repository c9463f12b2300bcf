/*
 * Builds a fixed list of four languages for binding. The display names are fixed in code, and each
 * Flag is read from the Language row with the matching Name in the local SQLite database.
 */
using DalviNix.Models;
using DalviNix.Mvvm;
using DalviNix.Services;
using SQLite;
using System.Collections.Generic;

namespace DalviNix.ViewModels
{
    public class SolnetraLanguageViewModel : BaseViewModel
    {
        const string databaseFileName = "AppConfig";
        private readonly SQLiteConnection dbConnection = DatabaseService.NewConnection(databaseFileName);        
        public IList<Language> Languages { get; private set; }        
        public SolnetraLanguageViewModel()
        {
            // There is one query per language, each taking the first matching row. The order shown
            // here is fixed by this list and not by the table.
            Languages = new List<Language> {                
                new Language { Name = "English", Flag = dbConnection.FindWithQuery<Language>("select * from Language where Name = ?", "English").Flag } ,
                new Language { Name = "Español", Flag = dbConnection.FindWithQuery<Language>("select * from Language where Name = ?", "Español").Flag },
                new Language { Name = "Français", Flag = dbConnection.FindWithQuery<Language>("select * from Language where Name = ?", "Français").Flag },
                new Language { Name = "Deutsch", Flag = dbConnection.FindWithQuery<Language>("select * from Language where Name = ?", "Deutsch").Flag }
            };
        }
    }
}
