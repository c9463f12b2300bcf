/*
 * Groups the general settings referenced by JResponse.config, each kept as unparsed text,
 * including coordinates, switches and time zone fields.
 */
namespace DalviNix.Models
{
    public class JConfig
    {
        public string name { get; set; }
        /// <summary>
        /// Latitude and longitude stay as strings, so number format and decimal separators are the
        /// caller's concern when converting.
        /// </summary>
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string capabilities { get; set; }
        public string autoUnlatch { get; set; }
        public string pairingEnabled { get; set; }
        public string buttonEnabled { get; set; }
        public string ledEnabled { get; set; }
        public string ledBrightness { get; set; }
        public string timezoneOffset { get; set; }
        public string daylightSavingMode { get; set; }
        public string fobPaired { get; set; }
        /// <summary>
        /// The three fob action slots are separate properties, not a collection.
        /// </summary>
        public string fobAction1 { get; set; }
        public string fobAction2 { get; set; }
        public string fobAction3 { get; set; }
        public string singleLock { get; set; }
        public string operatingMode { get; set; }
        public string advertisingMode { get; set; }
        public string keypadPaired { get; set; }
        public string timezoneId { get; set; }
    }
}
