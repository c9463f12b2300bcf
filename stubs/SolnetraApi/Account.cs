// Stands in for the Solnetra cloud service: an account, known by its bearer token.
namespace SolnetraApi
{
    public class Account
    {
        public string Token { get; set; }

        public List<Device> Devices { get; set; }
    }
}
