// Stands in for the Solnetra cloud service: the state of a device, as its answers carry it.
namespace SolnetraApi
{
    public class DeviceState
    {
        public string Mode { get; set; }

        public string State { get; set; }

        /// <summary>
        /// Seconds of ring to open left; 0 while it is off.
        /// </summary>
        public int RingToOpenTimer { get; set; }

        /// <summary>
        /// The UTC end of ring to open as yyyy-MM-dd HH:mm:ss; null while it is off.
        /// </summary>
        public string RingToOpenEnd { get; set; }
    }
}
