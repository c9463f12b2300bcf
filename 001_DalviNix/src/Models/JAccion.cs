/*
 * Pairs an action string with an option string, both untyped text.
 */
namespace DalviNix.Models
{
    public class JAccion
    {
        public string action { get; set; }
        public string option { get; set; }
    }
}
