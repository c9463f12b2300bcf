// Stands in for the Solnetra cloud service: a smart lock (type 0 or 4) or a door opener (type 2),
// and what its commands do to its state.
using System.Globalization;

namespace SolnetraApi
{
    public class Device
    {
        /// <summary>
        /// How long ring to open stays on once switched on.
        /// </summary>
        private static readonly TimeSpan RingToOpenTime = TimeSpan.FromMinutes(20);

        private DateTime? ringToOpenUntil;

        public long SmartlockId { get; set; }

        public string Type { get; set; }

        public string Name { get; set; }

        public DeviceState State { get; set; }

        private bool IsOpener => Type == "2";

        /// <summary>
        /// The device as it is now: ring to open ends by itself when its time is up.
        /// </summary>
        public Device Now()
        {
            lock (this)
            {
                if (ringToOpenUntil <= DateTime.UtcNow)
                {
                    ringToOpenUntil = null;
                    State.State = "1";
                }
                TimeSpan? left = ringToOpenUntil - DateTime.UtcNow;
                var state = new DeviceState
                {
                    Mode = State.Mode,
                    State = State.State,
                    RingToOpenTimer = (int)(left?.TotalSeconds ?? 0),
                    RingToOpenEnd = ringToOpenUntil?.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                };
                return new Device { SmartlockId = SmartlockId, Type = Type, Name = Name, State = state };
            }
        }

        /// <summary>
        /// A lock becomes locked (1).
        /// </summary>
        public void Lock()
        {
            lock (this)
            {
                State.State = "1";
            }
        }

        /// <summary>
        /// A lock becomes unlocked (3); an opener opens the door (5).
        /// </summary>
        public void Unlock()
        {
            lock (this)
            {
                ringToOpenUntil = null;
                State.State = IsOpener ? "5" : "3";
            }
        }

        /// <summary>
        /// An opener's actions: 1 ring to open on, 2 off, 6 continuous mode on, 7 off. Returns
        /// false for any other action.
        /// </summary>
        public bool Act(string action)
        {
            lock (this)
            {
                switch (action)
                {
                    case "1":
                        ringToOpenUntil = DateTime.UtcNow + RingToOpenTime;
                        State.State = "3";
                        return true;
                    case "2":
                        ringToOpenUntil = null;
                        State.State = "1";
                        return true;
                    case "6":
                        State.Mode = "3";
                        return true;
                    case "7":
                        State.Mode = "2";
                        return true;
                    default:
                        return false;
                }
            }
        }
    }
}
