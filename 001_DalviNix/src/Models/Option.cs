/*
 * Stores one named option row in SQLite with a value and an icon string, and ToString yields Name.
 */
using SQLite;

namespace DalviNix.Models
{
    public class Option
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public string Icon{ get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
