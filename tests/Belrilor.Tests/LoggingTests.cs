using System;
using System.Collections.Generic;
using Belrilor.Logging;
using Belrilor.Logging.Log4Net;
using Xunit;

namespace Belrilor.Tests
{
    public class LoggingTests
    {
        private class Event : ILogEvent
        {
            public string LoggerName { get; set; }
            public Level Level { get; set; }
            public string Message { get; set; }
            public DateTime TimeStamp { get; set; }
        }

        /// <summary>Records the events SummaryLoggger hands on; it calls only Log.</summary>
        private class RecordingLogger : ILogger
        {
            public readonly List<ILogEvent> Events = new List<ILogEvent>();
            public string Name { get { return "rec"; } }
            public ILoggerRepository Repository { get { return null; } }
            public void Log(ILogEvent logEvent) { Events.Add(logEvent); }
            public void Debug(object message) { throw new NotSupportedException(); }
            public void DebugFormat(string format, params object[] args) { throw new NotSupportedException(); }
            public void DebugFormat(string format, object arg0) { throw new NotSupportedException(); }
            public void DebugFormat(string format, object arg0, object arg1) { throw new NotSupportedException(); }
            public void DebugFormat(string format, object arg0, object arg1, object arg2) { throw new NotSupportedException(); }
            public void Info(object message) { throw new NotSupportedException(); }
            public void InfoFormat(string format, params object[] args) { throw new NotSupportedException(); }
            public void InfoFormat(string format, object arg0) { throw new NotSupportedException(); }
            public void InfoFormat(string format, object arg0, object arg1) { throw new NotSupportedException(); }
            public void InfoFormat(string format, object arg0, object arg1, object arg2) { throw new NotSupportedException(); }
            public void Warn(object message) { throw new NotSupportedException(); }
            public void WarnFormat(string format, params object[] args) { throw new NotSupportedException(); }
            public void WarnFormat(string format, object arg0) { throw new NotSupportedException(); }
            public void WarnFormat(string format, object arg0, object arg1) { throw new NotSupportedException(); }
            public void WarnFormat(string format, object arg0, object arg1, object arg2) { throw new NotSupportedException(); }
            public void Error(object message) { throw new NotSupportedException(); }
            public void ErrorFormat(string format, params object[] args) { throw new NotSupportedException(); }
            public void ErrorFormat(string format, object arg0) { throw new NotSupportedException(); }
            public void ErrorFormat(string format, object arg0, object arg1) { throw new NotSupportedException(); }
            public void ErrorFormat(string format, object arg0, object arg1, object arg2) { throw new NotSupportedException(); }
            public void Fatal(object message) { throw new NotSupportedException(); }
            public void FatalFormat(string format, params object[] args) { throw new NotSupportedException(); }
            public void FatalFormat(string format, object arg0) { throw new NotSupportedException(); }
            public void FatalFormat(string format, object arg0, object arg1) { throw new NotSupportedException(); }
            public void FatalFormat(string format, object arg0, object arg1, object arg2) { throw new NotSupportedException(); }
        }

        [Fact]
        public void CountAppenderCountsPerLevelAndDownToALevel()
        {
            var appender = new CountAppender();
            appender.DoAppend(new Event { Level = Level.Error });
            appender.DoAppend(new Event { Level = Level.Info });
            appender.DoAppend(new Event { Level = Level.Info });

            Assert.Equal(2u, appender[Level.Info]);
            Assert.Equal(0u, appender[Level.Warn]);
            Assert.Equal(new List<Level> { Level.Info, Level.Error }, appender.LoggedLevels);
            Assert.True(appender.LoggedEventsDownTo(Level.Info));
            Assert.True(appender.LoggedEventsDownTo(Level.Warn));
            Assert.False(appender.LoggedEventsDownTo(Level.Fatal));

            appender.Reset();
            Assert.False(appender.LoggedEventsDownTo(Level.Debug));
            appender.Close();
            appender.DoAppend(new Event { Level = Level.Fatal });
            Assert.Equal(0u, appender[Level.Fatal]);
        }

        [Fact]
        public void SummaryLogWritesRepeatsOnceWithTheirCountOnFlush()
        {
            var logger = new RecordingLogger();
            var summary = new SummaryLoggger(logger);
            var first = new DateTime(2020, 1, 2, 3, 4, 5);
            summary.Log(7, new Event { LoggerName = "disk", Level = Level.Warn, Message = "Disk full", TimeStamp = first });
            summary.ErrorFormat(9, "Port {0} lost", 2);
            summary.Warn(7, "Disk full again");
            summary.Log(7, new Event { LoggerName = "disk", Level = Level.Error, Message = "Disk full" });
            Assert.Empty(logger.Events);

            summary.Flush();

            Assert.Equal(2, logger.Events.Count);
            ILogEvent repeated = logger.Events[0];
            Assert.Equal("Disk full\n(First of 3 occurrences)", repeated.Message);
            Assert.Equal(Level.Warn, repeated.Level);
            Assert.Equal("disk", repeated.LoggerName);
            Assert.Equal(first, repeated.TimeStamp);
            Assert.Equal("Port 2 lost", logger.Events[1].Message);
            Assert.Equal(Level.Error, logger.Events[1].Level);

            summary.Flush();
            Assert.Equal(2, logger.Events.Count);
        }

        [Fact]
        public void BypassFlushesCollectedEventsThenPassesEventsStraightOn()
        {
            var logger = new RecordingLogger();
            var summary = new SummaryLoggger(logger);
            summary.Info(1, "collected");
            summary.Bypass = true;
            Assert.Equal("collected", Assert.Single(logger.Events).Message);

            summary.Debug(1, "direct");
            summary.Debug(1, "direct");
            Assert.Equal(3, logger.Events.Count);
            Assert.Equal("direct", logger.Events[2].Message);
            Assert.Throws<ArgumentNullException>(() => new SummaryLoggger(null));
        }

        [Fact]
        public void NullLoggerAcceptsEveryCall()
        {
            ILogger logger = NullLogger.Instance;
            Assert.Same(logger, NullLogger.Instance);
            Assert.Equal("NullLogger", logger.Name);
            Assert.Null(logger.Repository);
            logger.Log(new Event());
            logger.Debug(null);
            logger.InfoFormat("{0}", 1);
            logger.WarnFormat("{0}{1}", 1, 2);
            logger.ErrorFormat("{0}{1}{2}", 1, 2, 3);
            logger.FatalFormat("{0}", 1, 2, 3, 4);
        }

        [Fact]
        public void Log4NetRepositoriesAreTrackedUntilShutdown()
        {
            string before = "before-" + Guid.NewGuid();
            log4net.LogManager.CreateRepository(before);
            var manager = new Log4NetLogManager();
            Assert.True(manager.Repositories.ContainsKey(before));
            string name = "created-" + Guid.NewGuid();
            string direct = "direct-" + Guid.NewGuid();

            ILoggerRepository repository = manager.CreateRepository(name);
            log4net.LogManager.CreateRepository(direct);

            Assert.Equal(name, repository.Name);
            Assert.Same(repository, manager.Repositories[name]);
            Assert.True(manager.Repositories.ContainsKey(direct));

            manager.Shutdown();
            Assert.False(manager.Repositories.ContainsKey(name));
            Assert.False(manager.Repositories.ContainsKey(direct));
        }
    }
}
