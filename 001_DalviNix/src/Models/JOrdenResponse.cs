/*
 * Holds a single detailMessage string and nothing else.
 */
namespace DalviNix.Models
{
    public class JOrdenResponse
    {

        public string detailMessage { get; set; }

    }
}
