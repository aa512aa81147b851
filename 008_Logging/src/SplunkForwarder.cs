/*
 * Reports the state of the SplunkForwarder Windows service as a localized text and tooltip, and
 * starts or stops that service. A status check looks up the service by name, then checks whether
 * it runs. It then scans splunkd.log for a recent TcpOutputFd error and metrics.log for a recent
 * throughput line. Each file is read newest-first through SplunkFiles and limited to the last
 * StatusCheckFrequencyInMinutes minutes. Start and Stop report failures through an out message
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceProcess;

namespace Logging
{
    public class SplunkForwarder
    {
        private const string ProgramFiles64 = @"C:\Program Files\";
        private const string ConnectedLog = @"SplunkUniversalForwarder\var\log\splunk\splunkd.log";
        private const string SendingLog = @"SplunkUniversalForwarder\var\log\splunk\metrics.log";
        private const string DisconnectedTag = "ERROR TcpOutputFd";
        private const string SendingTag = "INFO  Metrics - group=per_index_thruput, series=\"icpms\"";
        private const string ServiceName = "SplunkForwarder";
        /// <summary>
        /// Only the first 29 characters of a line are parsed as the timestamp with TimestampFormat,
        /// and the rest of the line is ignored.
        /// </summary>
        private const int TimestampLength = 29;
        private const string TimestampFormat = "MM-dd-yyyy HH:mm:ss.fff K";
        /// <summary>
        /// This also sets the look-back window, so only log lines from the last three minutes count
        /// toward the status.
        /// </summary>
        public const int StatusCheckFrequencyInMinutes = 3;

        public static void GetStatus(out string text, out string toolTip)
        {
            if (IsInstalled())
            {
                GetStatusWhenInstalled(out text, out toolTip);
            }
            else
            {
                GetStatusWhenUninstalled(out text, out toolTip);
            }
        }

        private static void GetStatusWhenUninstalled(out string text, out string toolTip)
        {
            text = Strings.SplunkForwarder_Status_NotInstalled;
            toolTip = Strings.SplunkForwarder_Tooltip_NotInstalled;
        }

        private static void GetStatusWhenInstalled(out string text, out string toolTip)
        {
            // Converted to UTC below because TryExtractTime returns UTC. Comparing against local time
            // would shift the window by the UTC offset.
            var oldest = DateTime.Now.AddMinutes(-StatusCheckFrequencyInMinutes);
            // The order sets precedence: a stopped service reports NotRunning without reading any
            // log, and a recent disconnect error wins over recent sending data.
            if (!IsRunning())
            {
                text = Strings.SplunkForwarder_Status_NotRunning;
                toolTip = Strings.SplunkForwarder_Tooltip_NotRunning;
            }
            else if (IsDisconnected(oldest.ToUniversalTime()))
            {
                text = Strings.SplunkForwarder_Status_Disconnected;
                toolTip = Strings.SplunkForwarder_Tooltip_Disconnected;
            }
            else if (IsSendingData(oldest.ToUniversalTime()))
            {
                text = Strings.SplunkForwarder_Status_SendingData;
                toolTip = Strings.SplunkForwarder_Tooltip_SendingData;
            }
            else
            {
                // Here the service is running but neither tag appears in the window, for example
                // when both logs were quiet for the last three minutes.
                text = Strings.SplunkForwarder_Status_Undetermined;
                toolTip = Strings.SplunkForwarder_Tooltip_Undetermined;
            }
        }

        private static bool IsRunning()
        {
            // Service names are compared with ==, which is exact and case-sensitive.
            return ServiceController.GetServices()
                .Any(service => service.ServiceName == ServiceName && ServiceControllerStatus.Running == service.Status);
        }

        private static bool IsSendingData(DateTime oldest)
        {
            return ContainsString(oldest, SendingTag, ProgramFiles64 + SendingLog);
        }

        private static bool IsDisconnected(DateTime oldest)
        {
            return ContainsString(oldest, DisconnectedTag, ProgramFiles64 + ConnectedLog);
        }

        private static bool ContainsString(DateTime oldest, string tag, string path)
        {
            // IsInstalled is checked again before each file is read, so every scan enumerates the
            // services once more.
            return IsInstalled() && HasRecentLineWithTag(SplunkFiles.ConvertLogFileToList(path), oldest, tag);
        }

        /// <summary>
        /// An empty sequence yields false, as does one whose first timestamped line is already
        /// older than oldest.
        /// </summary>
        public static bool HasRecentLineWithTag(IEnumerable<string> lines, DateTime oldest, string tag)
        {
            // TakeWhile stops at the first line older than oldest, which is correct only for
            // newest-first input. A line shorter than 29 characters, or without a parsable
            // timestamp, does not stop the scan.
            return lines.TakeWhile(line => IsLineRecent(line, oldest)).Any(line => line.Contains(tag));
        }

        private static bool IsLineRecent(string line, DateTime oldest)
        {
            DateTime time;
            // The comparison is inclusive; with oldest at 10:00:00 UTC, a line stamped 10:01:00 or
            // exactly 10:00:00 passes, and one stamped 09:59:59 ends the scan.
            return !TryExtractTime(line, out time) || time >= oldest;
        }

        private static bool TryExtractTime(string line, out DateTime time)
        {
            time = DateTime.MinValue;
            // The length check keeps Substring from throwing on short lines. AdjustToUniversal
            // converts the parsed offset to UTC so it matches the converted oldest value.
            return line.Length >= TimestampLength
                && DateTime.TryParseExact(line.Substring(0, TimestampLength), TimestampFormat, CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal, out time);
        }

        public static bool Start(out string message)
        {
            try
            {
                ServiceController splunk;
                // When the service is missing, message already holds the not-installed text and
                // false is returned.
                if (!IsInstalled(out message, out splunk))
                {
                    return false;
                }

                // Only a service that is not running is started; ServiceController.Start returns
                // once the start is requested, without waiting for the Running state.
                if (splunk.Status != ServiceControllerStatus.Running)
                {
                    splunk?.Start();
                }
                return true;
            }
            catch (Exception exception)
            {
                // Exceptions from the service lookup or start come back as the message with false.
                message = exception.Message;
                return false;
            }
        }

        public static bool Stop(out string message)
        {
            message = "";
            try
            {
                ServiceController splunk;
                if (!IsInstalled(out message, out splunk))
                {
                    // A missing service counts as already stopped, so this returns true even
                    // though message holds the not-installed text.
                    return true;
                }

                // Only a running service is told to stop; other states, such as StartPending, are
                // left as they are.
                if (splunk.Status == ServiceControllerStatus.Running)
                {
                    splunk?.Stop();
                }
                return true;
            }
            catch (Exception exception)
            {
                message = exception.Message;
                return false;
            }
        }

        /// <summary>
        /// The service is looked up once and the same controller is handed back, so callers read
        /// Status and act on one instance.
        /// </summary>
        private static bool IsInstalled(out string message, out ServiceController splunk)
        {
            message = "";
            splunk = GetServiceByName(ServiceName);
            if (splunk != null)
            {
                return true;
            }
            message = Strings.SplunkForwarder_Error_NotInstalled;
            return false;
        }

        private static ServiceController GetServiceByName(string name)
        {
            return ServiceController.GetServices().FirstOrDefault(service => name == service.ServiceName);
        }

        public static bool IsInstalled(out string message)
        {
            ServiceController splunk;
            return IsInstalled(out message, out splunk);
        }
        
        /// <summary>
        /// Discards the message for callers that need only a yes or no.
        /// </summary>
        private static bool IsInstalled()
        {
            ServiceController splunk;
            string dontcare;
            return IsInstalled(out dontcare, out splunk);
        }
    }
}
