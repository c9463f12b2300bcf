/*
 * Carries advanced settings as plain string properties, so parsing degrees, timeouts or flags into
 * numbers or booleans is left to callers.
 */
namespace DalviNix.Models
{
    public class JAdvancedConfig
    {
        /// <summary>
        /// The five degree and offset values arrive as text, so a caller converting them must
        /// handle empty or non-numeric input.
        /// </summary>
        public string totalDegrees { get; set; }
        public string singleLockedPositionOffsetDegrees { get; set; }
        public string unlockedToLockedTransitionOffsetDegrees { get; set; }
        public string unlockedPositionOffsetDegrees { get; set; }
        public string lockedPositionOffsetDegrees { get; set; }
        public string detachedCylinder { get; set; }
        public string batteryType { get; set; }
        public string autoLock { get; set; }
        public string autoLockTimeout { get; set; }
        public string autoUpdateEnabled { get; set; }
        public string lngTimeout { get; set; }
        public string singleButtonPressAction { get; set; }
        public string doubleButtonPressAction { get; set; }
        public string automaticBatteryTypeDetection { get; set; }

        public string unlatchDuration { get; set; }

    }
}
