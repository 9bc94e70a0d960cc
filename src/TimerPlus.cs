using System;

namespace FileWatcher
{
    /// <summary>
    /// A timer that tells how long is left before it elapses, counting down from Interval since
    /// it was last started.
    /// </summary>
    public class TimerPlus : System.Timers.Timer
    {
        private DateTime m_StartTime = DateTime.Now;

        public new void Start()
        {
            m_StartTime = DateTime.Now;
            base.Start();
        }

        public TimeSpan TimeRemaining
        {
            get
            {
                return TimeSpan.FromMilliseconds( Interval ) - ( DateTime.Now - m_StartTime );
            }
        }
    }
}
