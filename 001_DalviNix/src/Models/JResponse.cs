/*
 * Aggregates one record made of identifier and flag strings plus nested JConfig, JAdvancedConfig,
 * JopenerAdvancedConfig and JState objects, which callers reach through its properties.
 */
namespace DalviNix.Models
{
    public class JResponse
    {
        public string smartlockId { get; set; }
        public string accountId { get; set; }
        public string type { get; set; }
        public string authId { get; set; }
        public string name { get; set; }
        public string favorite { get; set; }
        /// <summary>
        /// Nested objects stay null until assigned, so callers must check each one before reading
        /// its fields.
        /// </summary>
        public JConfig config { get; set; }
        public JAdvancedConfig advancedConfig { get; set; }
        public JopenerAdvancedConfig openerAdvancedConfig { get; set; }
        public JState state { get; set; }
        public string firmwareVersion { get; set; }
        public string hardwareVersion { get; set; }
        public string serverState { get; set; }
        public string adminPinState { get; set; }
        public string virtualDevice { get; set; }
        /// <summary>
        /// The creation and update dates stay as strings.
        /// </summary>
        public string creationDate { get; set; }
        public string updateDate { get; set; }
    }
}
