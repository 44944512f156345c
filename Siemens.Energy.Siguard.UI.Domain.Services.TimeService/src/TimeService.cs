/*
 * Runs a clock that begins at a caller-chosen StartTime and advances with real elapsed time. Start
 * records the current wall-clock ticks, and a repeating System.Timers.Timer then fires at the
 * Resolution interval. Each firing publishes StartTime plus the ticks elapsed since Start through
 * the globally scoped Tick event. StartTime is read on every firing, so changing it shifts later
 * values at once.
 */
using System;
using System.Timers;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class TimeService : ITimeService, IDisposable
    {
        // Members

        private System.Timers.Timer __Timer;
        private long __StartTime;
        private long __EndTime;
        private long __Delta;

        // Constructors

        public TimeService()
        {
            __Timer = new System.Timers.Timer();
            __Timer.Enabled = false;
            // AutoReset keeps the timer firing repeatedly until Stop is called.
            __Timer.AutoReset = true;
            __Timer.Elapsed += new ElapsedEventHandler(__OnTimerEvent);
        }

        // Destructor

        ~TimeService()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (__Timer != null)
                {
                    __Timer.Dispose();
                    __Timer = null;
                }
            }
        }

        // Methods

        public void Start()
        {
            // Captures the reference point that every tick subtracts, so each call to Start
            // restarts the clock at StartTime.
            __Delta = DateTime.Now.Ticks;

            __Timer.Stop();
            // The interval is in milliseconds and is raised to at least 250. A Resolution of 100
            // runs at 250, and the getter then reports 250.
            __Timer.Interval = Resolution < 250 ? 250 : Resolution;
            __Timer.Enabled = true;
            __Timer.Start();
        }

        public void Stop()
        {
            __Timer.Enabled = false;
            __Timer.Stop();
        }

        // Properties

        public long Resolution
        {
            get
            {
                return Convert.ToInt64(__Timer.Interval);
            }

            set
            {
                __Timer.Interval = value;
            }
        }

        // Event Trigger

        private void __OnTimerEvent(Object source, ElapsedEventArgs e)
        {
            // Ticks are 100 ns units. With StartTime 1,000,000 and a firing two seconds after
            // Start, 20,000,000 elapsed ticks are added, so 21,000,000 is published.
            this.OnTick(new DataEventArgs<long>(e.SignalTime.Ticks - __Delta + __StartTime));
        }

        // Public Properties
        public long StartTime
        {
            get
            {
                return __StartTime;
            }
            set
            {
                __StartTime = value;
            }
        }

        public long EndTime
        {
            get
            {
                return __EndTime;
            }
            set
            {
                __EndTime = value;
            }
        }

        // Events

        [EventPublication("Tick", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<long>> Tick;
        protected virtual void OnTick(DataEventArgs<long> eventArgs)
        {
            // Raising is skipped when no handler is subscribed.
            if (Tick != null)
            {
                Tick(this, eventArgs);
            }
        }
    }
}
