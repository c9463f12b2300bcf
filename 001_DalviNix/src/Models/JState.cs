/*
 * Captures state readings as strings, leaving the battery, door and timer values for callers to
 * parse.
 */
namespace DalviNix.Models
{
    public class JState
    {
        public string mode { get; set; }
        public string state { get; set; }
        public string trigger { get; set; }
        public string lastAction { get; set; }
        public string batteryCritical { get; set; }
        public string batteryCharging { get; set; }
        /// <summary>
        /// batteryCharge is text and needs parsing before any numeric use.
        /// </summary>
        public string batteryCharge { get; set; }
        public string doorState { get; set; }
        public string ringToOpenTimer { get; set; }
        public string ringToOpenEnd { get; set; }
        public string nightMode { get; set; }

    }
}
