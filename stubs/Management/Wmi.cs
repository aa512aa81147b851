// Stand-in for the Windows WMI service behind System.Management, for the two classes 014 asks for.
// Win32_NetworkAdapterConfiguration and Win32_NetworkAdapter instances are this machine's network interfaces,
// read through System.Net.NetworkInformation. EnableStatic is recorded in this stand-in's own state (seen by
// later queries in the same process) and never changes the machine. No interface has a Windows connection id,
// so 014 finds no adapter to enable or disable.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace System.Management
{
    internal static class Wmi
    {
        private const uint Done = 0;
        private static readonly Dictionary<string, string[]> StaticAddresses = new Dictionary<string, string[]>();

        public static List<ManagementObject> Instances(string className)
        {
            var instances = new List<ManagementObject>();
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                var instance = new ManagementObject(className);
                instance["Caption"] = networkInterface.Description;
                if (className == "Win32_NetworkAdapter")
                {
                    // NetConnectionId names the adapter in Windows' Network Connections folder, which this
                    // machine has not: it stays null, so "WHERE NetConnectionId != NULL" finds no adapter.
                    instance["NetConnectionId"] = null;
                }
                else if (className == "Win32_NetworkAdapterConfiguration")
                {
                    string[] addresses;
                    if (!StaticAddresses.TryGetValue(networkInterface.Description, out addresses))
                        addresses = networkInterface.GetIPProperties().UnicastAddresses
                            .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                            .Select(a => a.Address.ToString()).ToArray();
                    instance["IpAddress"] = addresses;
                    // Linux reports an interface without carrier state (lo) as Unknown: it is up.
                    instance["IPEnabled"] = (networkInterface.OperationalStatus == OperationalStatus.Up
                                             || networkInterface.OperationalStatus == OperationalStatus.Unknown)
                                            && addresses.Length > 0;
                }
                else
                    throw new ArgumentException("Class not served by this stand-in: " + className);
                instances.Add(instance);
            }
            return instances;
        }

        /// <summary>"SELECT * FROM class [WHERE property != NULL]"</summary>
        public static List<ManagementObject> Select(string query)
        {
            var match = Regex.Match(query, @"^SELECT \* FROM (\w+)(?: WHERE (\w+) != NULL)?$", RegexOptions.IgnoreCase);
            if (!match.Success)
                throw new ArgumentException("Query not served by this stand-in: " + query);
            var property = match.Groups[2].Value;
            return Instances(match.Groups[1].Value)
                .Where(instance => property.Length == 0 || instance[property] != null).ToList();
        }

        public static uint Invoke(ManagementObject instance, string methodName, ManagementBaseObject inParameters)
        {
            var caption = (string)instance["Caption"];
            switch (methodName)
            {
                case "EnableStatic":
                    StaticAddresses[caption] = (string[])inParameters["IPAddress"];
                    instance["IpAddress"] = StaticAddresses[caption];
                    return Done;
                default:
                    throw new ArgumentException("Method not served by this stand-in: " + methodName);
            }
        }
    }
}
