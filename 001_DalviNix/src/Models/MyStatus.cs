/*
 * Wraps one status string, which ToString returns directly, null included.
 */
namespace DalviNix.Models
{
    public class MyStatus
    {

        public string myStatus { get; set; }

        public override string ToString()
        {
            return myStatus;
        }

    }
}
