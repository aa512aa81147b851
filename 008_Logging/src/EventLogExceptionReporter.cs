/*
 * Writes exception details to the Windows Application event log under a configured source and
 * event id. Report writes only the message as an Information entry, while ReportWithStack writes
 * the message and stack trace as a Warning.
 */
using System;
using System.Diagnostics;

namespace Logging
{
    public class EventLogExceptionReporter
    {
        private readonly string _source;
        private readonly int _id;

        public EventLogExceptionReporter(string source, int id)
        {
            _source = source;
            _id = id;
        }

        public void Report(Exception exception)
        {
            using (var log = new EventLog("Application"))
            {
                log.Source = _source;
                log.WriteEntry(exception.Message, EventLogEntryType.Information, _id);
            }
        }

        public void ReportWithStack(Exception exception)
        {
            using (var log = new EventLog("Application"))
            {
                log.Source = _source;
                var messageAndStackTrace = exception.Message + "\n" + exception.StackTrace;
                // Math.Min keeps Substring in range for shorter texts, so a 500-character text is
                // written whole and a longer one is cut to its first 31000 characters.
                log.WriteEntry(messageAndStackTrace.Substring(0, Math.Min(messageAndStackTrace.Length, 31000)),
                    EventLogEntryType.Warning, _id);
            }
        }
    }
}
