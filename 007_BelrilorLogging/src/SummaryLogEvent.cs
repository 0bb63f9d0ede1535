using System.Runtime.CompilerServices;

namespace Belrilor.Logging
{
    public partial class SummaryLoggger
    {
        private partial class SummaryLogEvent
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="SummaryLogEvent"/> class from another event.
            /// </summary>
            /// <param name="logEvent">The log event to copy.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SummaryLogEvent(ILogEvent logEvent)
            {
                this.LoggerName = logEvent.LoggerName;
                this.Level = logEvent.Level;
                this.Message = logEvent.Message;
                this.TimeStamp = logEvent.TimeStamp;
            }
        }
    }
}
