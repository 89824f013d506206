/*
 * Measures an event rate from Stopwatch times stored in a ring buffer that holds the newest max
 * event times in milliseconds. StartTimer must run before AddEvent, or the recorded times will not
 * advance. The getters average over the span from the oldest stored event to the newest.
 */
using System.Diagnostics;

namespace Norvetix.Render
{
    public interface IRateTracker { }

    //
    // counter with fixed array size
    //
    public class RateTracker : IRateTracker {
        protected int _tracked = 0;
        protected int _lastEvent = -1;
        /// <summary>
        /// When true, each AddEvent stops the stopwatch first, so later events record the same time
        /// until StartTimer runs again.
        /// </summary>
        protected bool _autoStop = false;
        protected long[] _times;
        protected int _max;

        protected Stopwatch _stopwatch = null;

        public RateTracker(int max = 200, bool autoStop=false) {
            _max = max;
            _tracked = 0;
            _lastEvent = -1;
            _autoStop = autoStop;
            _times = new long[_max];
            _stopwatch = new Stopwatch();
        }
        public virtual void Reset() {
            for (int i=0; i<_times.Length; i++) {
                _times[i] = 0;
            }
            _tracked = 0;
            _lastEvent = -1;
            _stopwatch.Reset();
        }
        public virtual void StartTimer() {
            _stopwatch.Start();
        }
        public virtual void StopTimer() {
            _stopwatch.Stop();
        }
        public virtual void ResetTimer() {
            _stopwatch.Reset();
        }
        protected void AddEvent(long milliseconds) {
            // The index wraps modulo max, so max must be at least 1. _tracked keeps counting past
            // max and tells the getters whether the buffer has wrapped.
            _lastEvent = (_lastEvent + 1) % _max;
            _times[_lastEvent] = milliseconds;
            _tracked++;
        }
        public virtual void AddEvent() {
            if ( _autoStop)
                StopTimer();
            AddEvent(_stopwatch.ElapsedMilliseconds);
        }

        public virtual float GetRatePerEvent() {
            float t = 0;
            if (_tracked < 2)
                return 0;
            else if (_tracked < _max) {
                // Before wrapping, slot 0 holds the first event and _lastEvent equals the number
                // of intervals: events at 0, 33 and 66 ms give 66 / 2 = 33 ms per event.
                t = _times[_lastEvent] - _times[0];
                if (t == 0)
                    return 0;
                else
                    return t / _lastEvent;
            }
            else {
                // Once full, the oldest entry sits just after _lastEvent, or in slot 0 when
                // _lastEvent is the last slot, and the span covers max - 1 intervals.
                if (_lastEvent == _max - 1)
                    t = _times[_lastEvent] - _times[0];
                else
                    t = _times[_lastEvent] - _times[_lastEvent + 1];
                if (t == 0)
                    return 0;
                else
                    return t / (_max - 1);
            }
        }
        public virtual float GetRatePerSecond() {
            double t = 0;
            if (_tracked < 2)
                return 0;
            else if (_tracked < _max) {
                // Uses the same span as GetRatePerEvent, inverted: 2 intervals over 66 ms give
                // 1000 * 2 / 66, about 30.3 per second. Zero elapsed time returns 0.
                t = _times[_lastEvent] - _times[0];
                if (t == 0)
                    return 0;
                else
                    return 1000f * _lastEvent / (float) t;
            }
            else {
                if (_lastEvent == _max - 1)
                    t = _times[_lastEvent] - _times[0];
                else
                    t = _times[_lastEvent] - _times[_lastEvent + 1];
                if (t == 0)
                    return 0;
                else
                    return 1000f * (_max - 1) / (float) t;
            }
        }
        public virtual string GetRatePerSecondString() {
            return GetRatePerSecond().ToString("0");
        }
        public virtual string GetRatePerEventString() {
            return GetRatePerEvent().ToString("0.00");
        }
    }
}
