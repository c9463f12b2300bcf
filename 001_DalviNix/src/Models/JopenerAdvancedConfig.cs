/*
 * Holds the advanced settings referenced by JResponse.openerAdvancedConfig as strings covering
 * strike timing, doorbell suppression, sounds and button actions.
 */
namespace DalviNix.Models
{
    public class JopenerAdvancedConfig
    {
        public string intercomId { get; set; }
        public string busModeSwitch { get; set; }
        /// <summary>
        /// Durations and delays are untyped text, so their units and parsing are decided by whoever
        /// reads them.
        /// </summary>
        public string shortCircuitDuration { get; set; }
        public string electricStrikeDelay { get; set; }
        public string randomElectricStrikeDelay { get; set; }
        public string electricStrikeDuration { get; set; }
        public string disableRtoAfterRing { get; set; }
        public string rtoTimeout { get; set; }
        public string doorbellSuppression { get; set; }
        public string doorbellSuppressionDuration { get; set; }
        /// <summary>
        /// The five sound settings and soundLevel are individual properties rather than a set.
        /// </summary>
        public string soundRing { get; set; }
        public string soundOpen { get; set; }
        public string soundRto { get; set; }
        public string soundCm { get; set; }
        public string soundConfirmation { get; set; }
        public string soundLevel { get; set; }
        /// <summary>
        /// These button and battery fields share names with JAdvancedConfig but are separate
        /// properties.
        /// </summary>
        public string singleButtonPressAction { get; set; }
        public string doubleButtonPressAction { get; set; }
        public string batteryType { get; set; }
        public string automaticBatteryTypeDetection { get; set; }
    }
}
