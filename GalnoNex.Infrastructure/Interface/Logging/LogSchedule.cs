using System;
using System.Timers;
using Microsoft.Practices.CompositeUI.Utility;

namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>
    /// A logging window from NextStart to NextStop, repeated daily, weekly or monthly (or once).
    /// After StartTimer, StartLogging is raised at NextStart and StopLogging at NextStop (on a
    /// timer thread); then both dates move on by Repeat and dateModified is set. Windows already
    /// over are skipped; a window already begun starts at once only with RunLate.
    /// </summary>
    [Serializable]
    public class LogSchedule
    {
        /// <summary>Starts this close behind their time still count as on time.</summary>
        private static readonly TimeSpan Grace = TimeSpan.FromMinutes(1);
        /// <summary>The longest single wait; the timer looks again after it.</summary>
        private const double MaxWaitMs = 3600000;

        [field: NonSerialized]
        public event EventHandler<DataEventArgs<ElapsedEventArgs>> StartLogging;
        [field: NonSerialized]
        public event EventHandler<DataEventArgs<ElapsedEventArgs>> StopLogging;

        [NonSerialized]
        private Timer _timer;
        [NonSerialized]
        private bool _started;

        public DateTime NextStart { get; set; }
        public DateTime NextStop { get; set; }
        public SchedRepeat Repeat { get; set; }
        public bool RunLate { get; set; }
        public bool dateModified { get; set; }

        /// <summary>Starts watching the schedule; later calls do nothing.</summary>
        public void StartTimer()
        {
            lock (this)
            {
                if (_timer != null)
                    return;
                DateTime now = DateTime.Now;
                while (NextStop <= now && Repeat != SchedRepeat.Once)
                    Advance();
                if (NextStop <= now)
                    return;
                if (!RunLate && NextStart + Grace < now)
                {
                    if (Repeat == SchedRepeat.Once)
                        return;
                    Advance();
                }
                _started = false;
                _timer = new Timer();
                _timer.AutoReset = false;
                _timer.Elapsed += Timer_Elapsed;
                Arm(now);
            }
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            bool start = false, stop = false;
            lock (this)
            {
                DateTime now = DateTime.Now;
                if (!_started && now >= NextStart && now < NextStop)
                    start = _started = true;
                bool over = false;
                if (now >= NextStop)
                {
                    stop = _started;
                    _started = false;
                    if (Repeat == SchedRepeat.Once)
                        over = true;
                    else
                        Advance();
                }
                if (over)
                    _timer.Dispose();
                else
                    Arm(now);
            }
            EventHandler<DataEventArgs<ElapsedEventArgs>> handler = start ? StartLogging : (stop ? StopLogging : null);
            if (handler != null)
                handler(this, new DataEventArgs<ElapsedEventArgs>(e));
        }

        private void Arm(DateTime now)
        {
            double wait = ((_started ? NextStop : NextStart) - now).TotalMilliseconds;
            _timer.Interval = Math.Max(1, Math.Min(wait, MaxWaitMs));
            _timer.Start();
        }

        private void Advance()
        {
            int days = Repeat == SchedRepeat.Daily ? 1 : Repeat == SchedRepeat.Weekly ? 7 : 0;
            if (days > 0)
            {
                NextStart = NextStart.AddDays(days);
                NextStop = NextStop.AddDays(days);
            }
            else if (Repeat == SchedRepeat.Monthly)
            {
                NextStart = NextStart.AddMonths(1);
                NextStop = NextStop.AddMonths(1);
            }
            dateModified = true;
        }
    }
}
