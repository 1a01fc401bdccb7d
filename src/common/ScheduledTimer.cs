/*
 * Runs a callback every day at a set time of day: SetTime replaces any earlier timer with one
 * whose first delay comes from GetDueTime and whose period is 24 hours.
 */
using System;

namespace DalmeRex.common
{
    public class ScheduledTimer
    {
        private System.Threading.Timer _timer;
        public ScheduledTimer()
        {
        }


        /// <summary>
        /// Time from A until the next B: A 22:00 and B 06:00 give 24h minus 16h, which is 8h; equal
        /// times give a full 24h.
        /// </summary>
        public static TimeSpan GetDueTime(TimeSpan A, TimeSpan B)
        {
            if (A < B)
                return B.Subtract(A);
            else
                return (new TimeSpan(24, 0, 0)).Subtract(A.Subtract(B));
        }

        public void SetTime(TimeSpan _time, stCallBackDelegate callback)
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
            TimeSpan dueTime = GetDueTime(DateTime.Now.TimeOfDay, _time);
            _timer = new System.Threading.Timer((_callback) => ((stCallBackDelegate)_callback).Invoke(), callback, dueTime, new System.TimeSpan(24, 0, 0));
        }
    }
}
