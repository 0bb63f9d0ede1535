using System;
using System.Collections.Generic;

namespace Belrilor.Logging
{
    /// <summary>
    /// Count events by level.
    /// </summary>
    public class CountAppender : IAppender
    {
        /// <summary>
        /// Is the appender closed or not.
        /// This flag is here to avoid the member 'Closed' to be public.
        /// </summary>
        private bool closed = false;

        /// <summary>
        /// Gets a value indicating if this appender has been closed.
        /// </summary>
        /// <value>
        /// <c>true</c> if closed; otherwise, <c>false</c>.
        /// </value>
        public bool Closed
        {
            get { return this.closed; }
            private set { this.closed = value; }
        }

        /// <summary>
        /// Counters of events.
        /// </summary>
        private readonly Dictionary<Level, UInt32> counters_ = new Dictionary<Level, UInt32>();

        /// <summary>
        /// Retrieve the levels that have been logged, sorted.
        /// </summary>
        /// <value>
        /// The levels of events that have been logged, sorted.
        /// </value>
        public List<Level> LoggedLevels
        {
            get
            {
                // A fresh list is built on every call, so callers may modify or keep it without
                // touching the counters.
                List<Level> logged_levels = new List<Level>(this.counters_.Keys);
                // The ordering comes from Level's default comparer, which LoggedEventsDownTo
                // relies on when it reads the last entry as the highest level.
                logged_levels.Sort();

                return logged_levels;
            }
        }

        /// <summary>
        /// Returns the count of all the logged events of a specified level.
        /// </summary>
        /// <returns>The count of all the logged events for the specified log 
        /// level, or <c>0</c> if no event has been logged at that level.</returns>
        public UInt32 this[Level level]
        {
            get
            {
                // A level that was never logged yields 0 rather than throwing, so callers can
                // query any level.
                UInt32 number_of_events = 0;

                if (this.counters_.ContainsKey(level))
                {
                    number_of_events = this.counters_[level];
                }

                return number_of_events;
            }
        }

        /// <summary>
        /// Determine if any event has been logged at a higher level than the one provided
        /// as argument.
        /// </summary>
        /// <param name="level">The minimum level to check.</param>
        /// <returns><c>true</c> if an event logged has been logged at a level higher or 
        /// equal than the one provided as argument, and <c>false</c> otherwise.</returns>
        public bool LoggedEventsDownTo(Level level)
        {
            bool result = false;
            List<Level> logged_levels = this.LoggedLevels;
            int level_index = logged_levels.IndexOf(level);

            // An exact match is enough, so the sorted list only needs to be consulted when the
            // requested level itself was never logged.
            if (0 <= level_index)
            {
                // An event has been logged at exactly this level.
                result = true;
            }
            else if (0 < logged_levels.Count)
            {
                // Check whether the last logged level is higher or equal.
                result = logged_levels[logged_levels.Count - 1] >= level;
            }

            return result;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CountAppender"/> class.
        /// </summary>
        public CountAppender()
        {
            this.Closed = false;
        }

        /// <summary>
        /// Reset the counters of events.
        /// </summary>
        public void Reset()
        {
            // Clearing does not reopen a closed appender. Once closed, the counters stay empty
            // after a reset.
            this.counters_.Clear();
        }

        /// <summary>
        /// Increase the counter associated with the provided level by one (or create a new
        /// counter at one if none exist).
        /// </summary>
        /// <param name="level">The level of the event.</param>
        protected void IncLevelCounter(Level level)
        {
            // After Close, events are dropped without error, but the counts gathered so far stay
            // readable.
            if (this.Closed)
            {
                return;
            }

            // A level gets its counter on its first event, so the dictionary only ever holds
            // levels with at least one event.
            if (this.counters_.ContainsKey(level))
            {
                this.counters_[level] += 1;
            }
            else
            {
                this.counters_.Add(level, 1);
            }
        }

        #region IAppender implementation

        /// <summary>
        /// Gets or sets the name of the appender.
        /// </summary>
        /// <value>
        /// The name of the appender.
        /// </value>
        public string Name { get { return this.name_; } set { this.name_ = value; } }
        private string name_ = null;

        #region ILog implementation

        /// <summary>
        /// Closes the appender; further events are no longer counted.
        /// </summary>
        public void Close()
        {
            // Closing cannot be undone, since the setter is private and only the constructor sets
            // the flag to false.
            this.Closed = true;
        }

        /// <summary>
        /// Does the append.
        /// </summary>
        public void DoAppend(ILogEvent logEvent)
        {
            // Only the event's level is used, and no other part of the event is stored.
            this.IncLevelCounter(logEvent.Level);
        }

        #endregion ILog implementation

        #endregion IAppender implementation
    }
}
