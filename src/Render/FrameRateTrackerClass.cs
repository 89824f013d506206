/*
 * Measures frames per second from a ring of the last _max frame timestamps read from a stopwatch.
 * AddFrame starts timing on first use and writes the elapsed milliseconds into the next ring slot.
 * GetRate divides the number of intervals in the ring by the time they span.
 */
using System.Diagnostics;

namespace Norvetix.Render
{
    class FrameRateTrackerClass
    {
        int _tracked;
        int _lastFrame;
        double[] _times;
        int _max;

        Stopwatch _stopwatch;

        public FrameRateTrackerClass(int max = 200)
        {                        
            _max = max;            
            _tracked = 0;
            _lastFrame = -1;

            _times = new double[_max];

            _stopwatch = new Stopwatch();
        }

        public void Start()
        {
            Reset();

            _stopwatch.Start();
        }

        public void Stop()
        {
            _stopwatch.Stop();
        }

        public void Reset()
        {
            _stopwatch.Reset();

            _tracked = 0;
            _lastFrame = -1;
        }

        public void AddFrame()
        {
            if (!_stopwatch.IsRunning)
            {
                // Start also resets, so the first recorded frame lands in slot 0 at about 0 ms.
                Start();
            }

            // Slots wrap, so with _max 200 the 201st frame overwrites slot 0.
            _lastFrame = (_lastFrame + 1) % _max;

            _times[_lastFrame] = _stopwatch.Elapsed.TotalMilliseconds;

            _tracked++;
        }

        public float GetRate()
        {
            double duration = 0;

            if (_tracked < 2)
            {
                return 0.0F;
            }

            if (_tracked < _max)
            {
                // Before the ring wraps, slot 0 holds the first frame and _lastFrame equals the
                // interval count: five frames at 0, 40, 80, 120 and 160 ms give 1000 × 4 / 160 =
                // 25.
                duration = (_times[_lastFrame] - _times[0]);

                return (duration > 0) ? (1000.0F * _lastFrame) / (float)duration : 0.0F;
            }
            else
            {
                // After wrapping, the oldest stamp sits just after _lastFrame, or in slot 0 when
                // _lastFrame is the final slot, and the ring spans _max − 1 intervals.
                if (_lastFrame == (_max - 1))
                {
                    duration = (_times[_lastFrame] - _times[0]);
                }
                else
                {
                    duration = (_times[_lastFrame] - _times[_lastFrame + 1]);
                }

                return (duration > 0) ? (1000.0F * (_max - 1)) / (float)duration : 0.0F;
            }
        }

        public string GetRateString()
        {
            return GetRate().ToString("0");
        }
    }
}
