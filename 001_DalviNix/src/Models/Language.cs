/*
 * Stores one language row in SQLite with a flag string and an Active switch, and ToString shows
 * Name.
 */
using SQLite;

namespace DalviNix.Models
{
    public class Language
    {

        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Flag { get; set; }
        public bool Active { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
