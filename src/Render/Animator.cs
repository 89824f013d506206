using System;

namespace Norvetix.Render
{
    public interface IAnimator { }

    /*
        * @brief   Start up a timer to regularly call event handler (~30FPS)
    */
    public class Animator : IAnimator, IDisposable {
        /// <summary>
        /// The active timer drives frames and feeds FPSTracker. The passive timer ticks every 200
        /// ms and counts a frame only when its handler claims one.
        /// </summary>
        protected System.Windows.Forms.Timer _timerActive = null;
        protected System.Windows.Forms.Timer _timerPassive = null;
        public RateTracker FPSTracker = null;

        public class TimedEventHandlerEventArgs : EventArgs {
            public Boolean EventHandled = true;
            public Boolean Active = true;
        }
        //
        // Events
        //
        public event EventHandler OnActive;
        public event EventHandler OnPassive;
        public event EventHandler OnEvent;

        public Animator() {
            // Keeps the last 64 frame times, so the reported rate averages over at most 63
            // intervals.
            FPSTracker = new RateTracker(64, false);
            _timerActive = new System.Windows.Forms.Timer();
            // (1000 / 30) + 0.5 = 33.83, truncated to 33 ms, about 30 ticks per second.
            _timerActive.Interval = (int)((1000f / 30f) + 0.5f);
            _timerActive.Tick += new EventHandler(OnTimedEventActive);
            _timerPassive = new System.Windows.Forms.Timer();
            _timerPassive.Tick += new EventHandler(OnTimedEventPassive);
            _timerPassive.Interval = 200;
        }

        protected bool disposed = false;
        protected virtual void Dispose(bool disposing) {
            if (!this.disposed) {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing) {
                    // After disposal the timers are null, so a later Start or Stop call throws
                    // NullReferenceException.
                    _timerActive.Dispose();
                    _timerActive = null;
                    _timerPassive.Dispose();
                    _timerPassive = null;
                }
                // Note disposing has been done.
                disposed = true;
            }
        }
        public void Dispose() {
            Dispose(true);
            // Take yourself off the Finalization queue
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        public void StartActive() {
            // Reset before starting so the rate ignores frames and time from an earlier run.
            FPSTracker.Reset();
            FPSTracker.StartTimer();
            _timerActive.Start();
        }
        public void StopActive() {
            _timerActive.Stop();
            FPSTracker.StopTimer();
        }
        public void StartPassive() {
            _timerPassive.Start();
        }
        public void StopPassive() {
            _timerPassive.Stop();
        }
        public void SetTargetFrameRate(int rate) {
            // The interval is 1000 / rate, rounded as in the constructor, so rate 30 gives 33 ms.
            // Rate must be positive and at most 2000, since the timer rejects an interval below 1.
            _timerActive.Interval = (int)((1000f / rate) + 0.5f);
        }

        //
        // handler to relay events, and generalize for encoders
        //
        private void OnTimedEventActive(Object source, EventArgs e) {
            // Event handling code for "subscribers"
            // Check for null, which means no subscribers
            if (OnActive != null) {
                // Active ticks default to EventHandled = true, so a frame counts unless a
                // subscriber clears it.
                TimedEventHandlerEventArgs t = new TimedEventHandlerEventArgs();
                OnActive(source, t);
                if (t.EventHandled) {
                    FPSTracker.AddEvent();
                    if (OnEvent != null) {
                        OnEvent(source, t);
                    }
                }
            }
        }
        private void OnTimedEventPassive(Object source, EventArgs e) {
            // Event handling code for "subscribers"
            // Check for null, which means no subscribers
            if (OnPassive != null) {
                TimedEventHandlerEventArgs t = new TimedEventHandlerEventArgs();

                // A passive tick counts only if a subscriber sets EventHandled. Active = false
                // tells OnEvent listeners which timer fired.
                t.EventHandled = false;
                t.Active = false;

                OnPassive(source, t);
                if (t.EventHandled) {
                    FPSTracker.AddEvent();
                    if (OnEvent != null) {
                        OnEvent(source, t);
                    }
                }
            }
        }
    }
}
