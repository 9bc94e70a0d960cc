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

        /// <summary>
        /// Enabling starts the timer as Start does, and FileGroupTab enables it before it calls Start.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                if( value && !base.Enabled )
                    m_StartTime = DateTime.Now;
                base.Enabled = value;
            }
        }

        public new void Start()
        {
            Enabled = true;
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
