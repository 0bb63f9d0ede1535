using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Belrilor.Logging
{
    /// <summary>
    /// provides functionalities to generate summary report of the logging messages. 
    /// </summary>
    public partial class SummaryLoggger : ISummaryLoggger
    {
        /// <summary>
        /// Maps an event identifier to every event added under it since the last flush, in the
        /// order they were added.
        /// </summary>
        private readonly Dictionary<int, List<ILogEvent>> eventCounter;

        /// <summary>
        /// Lists each identifier once, in the order it was first added since the last flush. Flush
        /// reads this list to keep output order stable.
        /// </summary>
        private readonly List<int> occurences;

        private bool bypass;

        private ILogger logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryLoggger"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <exception cref="System.ArgumentNullException">logger</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SummaryLoggger(ILogger logger)
        {
            // The constructor rejects a null logger. The Logger setter does not check for null, so
            // a null assigned later fails only when an event is forwarded or flushed.
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }

            // Both collections start empty, so a Flush before any AddEvent writes nothing.
            eventCounter = new Dictionary<int, List<ILogEvent>>();
            occurences = new List<int>();
            Logger = logger;
        }

        /// <summary>
        /// Gets or sets the logger.
        /// </summary>
        public ILogger Logger
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return logger; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { logger = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to bypass the summary and forward the log events to the logging system.
        /// </summary>
        /// <value>
        ///   <c>true</c> if to bypass the summary and forward the log events to the logging system; otherwise, <c>false</c>.
        /// </value>
        public bool Bypass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return bypass;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Flushes before the mode changes, so events collected while summarizing are
                // written before any bypassed event. Setting the same value again still flushes.
                this.Flush();
                bypass = value;
            }
        
        }

        /// <summary>
        /// Adds the event.This method also tracks how many times the same log event occurs.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="logEvent">The log event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEvent(int eventIdentifier, ILogEvent logEvent)
        {
            // In bypass mode the event goes straight to the logger and is not kept for summary.
            // Identifiers are then ignored.
            if (Bypass)
            {
                Logger.Log(logEvent);
            }
            else
            {
                
                // Events with the same identifier are grouped even if their levels or messages
                // differ. Flush reports only the first of them.
                List<ILogEvent> logEvents;
                if (!eventCounter.TryGetValue(eventIdentifier, out logEvents))
                {
                    // The identifier is recorded only when its group is new. This keeps occurences
                    // free of duplicates and in step with the keys of eventCounter.
                    occurences.Add(eventIdentifier);
                    logEvents = new List<ILogEvent>();
                    eventCounter.Add(eventIdentifier, logEvents);
                }

                // Keeps each event, not just a count, so Flush can take the first one's fields.
                // Memory grows with every event until the next flush.
                logEvents.Add(logEvent);
            }
        }

        /// <summary>
        /// Logs the specified event identifier.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="logEvent">The log event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(int eventIdentifier, ILogEvent logEvent)
        {
            // Wraps the incoming event in a SummaryLogEvent through a constructor that takes an
            // ILogEvent. That constructor lives in the other part of this partial class, so the
            // copy rules are not visible here.
            this.AddEvent(eventIdentifier, new SummaryLogEvent(logEvent));
        }

        /// <summary>
        /// Flushes this instance and writes all messages to the logging system.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Flush()
        {
            // Walks occurences rather than the dictionary so groups come out in the order their
            // identifiers were first seen. Dictionary enumeration order is not guaranteed.
            foreach (var o in occurences)
            {
                // Every identifier in occurences has a list in eventCounter, because both are
                // filled together in AddEvent and cleared together at the end of Flush.
                List<ILogEvent> events = this.eventCounter[o];

                // A group always has at least one event, since a list is created only just before
                // its first event is added. First() therefore does not throw here.
                ILogEvent eventToLog = events.First();
                var eventCount = events.Count;

                // A single event is forwarded unchanged. Only a repeated group is replaced by a
                // summary that carries the first event's timestamp, level and logger name.
                if (eventCount > 1)
                {
                    var summaryEvent = new SummaryLogEvent();
                    // The summary keeps the first event's timestamp, not the time of the flush.
                    // Its constructor's DateTime.Now value is overwritten here.
                    summaryEvent.TimeStamp = eventToLog.TimeStamp;
                    summaryEvent.Level = eventToLog.Level;
                    summaryEvent.LoggerName = eventToLog.LoggerName;
                    // For example, three "Disk full" events logged under one identifier give "Disk
                    // full\n(First of 3 occurrences)". Messages from later events in the group are
                    // not written.
                    summaryEvent.Message = string.Format("{0}\n(First of {1} occurrences)",
                            eventToLog.Message, eventCount);
                    eventToLog = summaryEvent;
                }

                // Each identifier produces exactly one call to the logger per flush, whether it
                // holds one event or many.
                this.Logger.Log(eventToLog);                
            }

            // Both collections are cleared only after every group has been passed to the logger.
            // If Logger.Log throws partway, nothing is cleared and the same groups are written
            // again on the next flush.
            eventCounter.Clear();
            occurences.Clear();
        }
              
        
    
        /// <summary>
        /// logs the message at debug level.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="message">The message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Debug(int eventIdentifier, object message)
        {
            // The new event is stamped with DateTime.Now by its constructor. LoggerName is never
            // set here and stays null.
            var logEvent = new SummaryLogEvent();
            logEvent.Level = Level.Debug;
            // Throws NullReferenceException when message is null. The level methods below do the
            // same.
            logEvent.Message = message.ToString();
            this.AddEvent(eventIdentifier, logEvent);
        }

        /// <summary>
        /// Debugs the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DebugFormat(int eventIdentifier, string format, params object[] args)
        {
            // string.Format throws on a null format or on placeholders that have no matching
            // argument. It runs before the event is added, so nothing is stored when it fails.
            this.Debug(eventIdentifier, string.Format(format, args));
        }

        /// <summary>
        /// Debugs the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DebugFormat(int eventIdentifier, string format, object arg0)
        {
            // Packs the single argument into an array so the params overload does the formatting.
            // Without that array, a lone object[] argument would be taken as the whole argument
            // list.
            this.DebugFormat(eventIdentifier, format, new object[] { arg0 });
        }

        /// <summary>
        /// Debugs the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        /// <param name="arg1">The argument1.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DebugFormat(int eventIdentifier, string format, object arg0, object arg1)
        {
            this.DebugFormat(eventIdentifier, format, new object[] { arg0, arg1 });
        }

        /// <summary>
        /// Debugs the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        /// <param name="arg1">The argument1.</param>
        /// <param name="arg2">The argument2.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DebugFormat(int eventIdentifier, string format, object arg0, object arg1, object arg2)
        {
            this.DebugFormat(eventIdentifier, format, new object[] { arg0, arg1, arg2 });
        }

        /// <summary>
        /// logs the message at info level.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="message">The message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Info(int eventIdentifier, object message)
        {
            var logEvent = new SummaryLogEvent();
            logEvent.Level = Level.Info;
            logEvent.Message = message.ToString();
            this.AddEvent(eventIdentifier, logEvent);
        }

        /// <summary>
        /// Infoes the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InfoFormat(int eventIdentifier, string format, params object[] args)
        {
            this.Info(eventIdentifier, string.Format(format, args));
        }

        /// <summary>
        /// Infoes the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InfoFormat(int eventIdentifier, string format, object arg0)
        {
            this.InfoFormat(eventIdentifier, format, new object[] { arg0 });
        }

        /// <summary>
        /// Infoes the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        /// <param name="arg1">The argument1.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InfoFormat(int eventIdentifier, string format, object arg0, object arg1)
        {
            this.InfoFormat(eventIdentifier, format, new object[] { arg0, arg1 });
        }

        /// <summary>
        /// Infoes the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        /// <param name="arg1">The argument1.</param>
        /// <param name="arg2">The argument2.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InfoFormat(int eventIdentifier, string format, object arg0, object arg1, object arg2)
        {
            this.InfoFormat(eventIdentifier, format, new object[] { arg0, arg1, arg2 });
        }

        /// <summary>
        /// logs the message at "warn" level.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="message">The message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Warn(int eventIdentifier, object message)
        {
            var logEvent = new SummaryLogEvent();
            logEvent.Level = Level.Warn;
            logEvent.Message = message.ToString();
            this.AddEvent(eventIdentifier, logEvent);
        }

        /// <summary>
        /// Warns the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WarnFormat(int eventIdentifier, string format, params object[] args)
        {
            this.Warn(eventIdentifier, string.Format(format, args));
        }

        /// <summary>
        /// Warns the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WarnFormat(int eventIdentifier, string format, object arg0)
        {
            this.WarnFormat(eventIdentifier, format, new object[] { arg0 });
        }

        /// <summary>
        /// Warns the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        /// <param name="arg1">The argument1.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WarnFormat(int eventIdentifier, string format, object arg0, object arg1)
        {
            this.WarnFormat(eventIdentifier, format, new object[] { arg0, arg1 });
        }

        /// <summary>
        /// Warns the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        /// <param name="arg1">The argument1.</param>
        /// <param name="arg2">The argument2.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WarnFormat(int eventIdentifier, string format, object arg0, object arg1, object arg2)
        {
            this.WarnFormat(eventIdentifier, format, new object[] { arg0, arg1, arg2 });
        }

        /// <summary>
        /// logs the message at "Error" level.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="message">The message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Error(int eventIdentifier, object message)
        {
            var logEvent = new SummaryLogEvent();
            logEvent.Level = Level.Error;
            logEvent.Message = message.ToString();
            this.AddEvent(eventIdentifier, logEvent);
        }

        /// <summary>
        /// Errors the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ErrorFormat(int eventIdentifier, string format, params object[] args)
        {
            this.Error(eventIdentifier, string.Format(format, args));
        }

        /// <summary>
        /// Errors the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ErrorFormat(int eventIdentifier, string format, object arg0)
        {
            this.ErrorFormat(eventIdentifier, format, new object[] { arg0 });
        }

        /// <summary>
        /// Errors the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        /// <param name="arg1">The argument1.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ErrorFormat(int eventIdentifier, string format, object arg0, object arg1)
        {
            this.ErrorFormat(eventIdentifier, format, new object[] { arg0, arg1 });
        }

        /// <summary>
        /// Errors the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        /// <param name="arg1">The argument1.</param>
        /// <param name="arg2">The argument2.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ErrorFormat(int eventIdentifier, string format, object arg0, object arg1, object arg2)
        {
            this.ErrorFormat(eventIdentifier, format, new object[] { arg0, arg1, arg2 });
        }

        /// <summary>
        /// logs the message at "Fatal" level.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="message">The message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Fatal(int eventIdentifier, object message)
        {
            var logEvent = new SummaryLogEvent();
            logEvent.Level = Level.Fatal;
            logEvent.Message = message.ToString();
            this.AddEvent(eventIdentifier, logEvent);
        }

        /// <summary>
        /// Fatals the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FatalFormat(int eventIdentifier, string format, params object[] args)
        {
            this.Fatal(eventIdentifier, string.Format(format, args));
        }

        /// <summary>
        /// Fatals the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FatalFormat(int eventIdentifier, string format, object arg0)
        {
            this.FatalFormat(eventIdentifier, format, new object[] { arg0 });
        }

        /// <summary>
        /// Fatals the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        /// <param name="arg1">The argument1.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FatalFormat(int eventIdentifier, string format, object arg0, object arg1)
        {
            this.FatalFormat(eventIdentifier, format, new object[] { arg0, arg1 });
        }

        /// <summary>
        /// Fatals the format.
        /// </summary>
        /// <param name="eventIdentifier">The event identifier.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg0">The argument0.</param>
        /// <param name="arg1">The argument1.</param>
        /// <param name="arg2">The argument2.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FatalFormat(int eventIdentifier, string format, object arg0, object arg1, object arg2)
        {
            this.FatalFormat(eventIdentifier, format, new object[] { arg0, arg1, arg2 });
        }

        #region private class

        /// <summary>
        /// internal class for messages for summary report.
        /// </summary>
        private partial class SummaryLogEvent : ILogEvent
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="SummaryLogEvent"/> class.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SummaryLogEvent()
            {
                // when adding the individual log entries, the correct timestamp of each log entry shal be kept.
                this.TimeStamp = DateTime.Now;


            }

            /// <summary>
            /// Gets or sets the name of the logger.
            /// </summary>
            /// <value>
            /// The name of the logger.
            /// </value>
            public string LoggerName
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set;
            }

            /// <summary>
            /// Gets or sets the level.
            /// </summary>
            /// <value>
            /// The level.
            /// </value>
            public Level Level
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set;
            }

            /// <summary>
            /// Gets or sets the message.
            /// </summary>
            /// <value>
            /// The message.
            /// </value>
            public string Message
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set;
            }

            /// <summary>
            /// Gets or sets the time stamp.
            /// </summary>
            /// <value>
            /// The time stamp.
            /// </value>
            public DateTime TimeStamp
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set;
            }

            
        }
        
        #endregion 
    }
}
