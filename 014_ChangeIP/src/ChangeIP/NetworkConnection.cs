/*
 * Wraps one IP-enabled Win32_NetworkAdapterConfiguration WMI instance and can give it a static
 * address or turn its adapter on or off. The instance is found either by its caption or by sharing
 * the first three address parts with a given address, then handed to the protected constructor.
 * SetIpAddress calls the WMI EnableStatic method on that instance. Enable matches the instance to
 * a Win32_NetworkAdapter by caption. It then uses that adapter's WMI methods, or on other OS
 * versions Shell verbs on a worker thread that reads the _enable and _adapterObject fields, and
 * finally pauses.
 */
using System;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices.CustomMarshalers;
using System.Threading;

namespace ChangeIP
{
	public class NetworkConnection
	{
		#region Fields

		/// <summary>
		/// These are pause lengths in milliseconds applied at the end of Enable: 15 seconds after
		/// disabling and 5 seconds after enabling.
		/// </summary>
		private const int DisableSleep = 15000;
		private const int EnableSleep = 5000;
		private readonly ManagementObject _managementObject;
		/// <summary>
		/// Holds the Win32_NetworkAdapter matched in Enable; the shell worker thread also reads its
		/// NetConnectionId.
		/// </summary>
		private ManagementObject _adapterObject;
		/// <summary>
		/// Passes the requested state to the worker thread, because its start method takes no
		/// argument.
		/// </summary>
		private bool _enable;

		#endregion Fields

		#region Public Methods

		/// <summary>
		/// Throws when no IP-enabled configuration has exactly this caption; GetManagementObjects
		/// lists the captions that will match.
		/// </summary>
		public static NetworkConnection Create(string caption)
		{
			var managementObject = GetManagementObject(caption);
			if (managementObject == null)
				throw new Exception("Network connection \"" + caption + "\" not found.");
			return new NetworkConnection(managementObject);
		}

		/// <summary>
		/// Takes the first IP-enabled configuration on the same address prefix rather than the
		/// exact address, and throws naming the given address when none fits.
		/// </summary>
		public static NetworkConnection Create(IPProperties ipProperties)
		{
			var managementObject = GetManagementObject(ipProperties);
			if (managementObject == null)
				throw new Exception("Network connection \"" + ipProperties.ipAddress + "\" not found.");
			return new NetworkConnection(managementObject);
		}

		protected NetworkConnection(ManagementObject managementObject)
		{
			_managementObject = managementObject;
		}

		public void SetIpAddress(IPProperties ipProperties)
		{
			// EnableStatic takes arrays of addresses and masks, so a single pair is sent as
			// one-element arrays.
			var inPar = _managementObject.GetMethodParameters("EnableStatic");
			inPar["IPAddress"] = new[] { ipProperties.ipAddress };
			inPar["SubnetMask"] = new[] { ipProperties.subnetMask };
			_managementObject.InvokeMethod("EnableStatic", inPar, null);
		}

		private static ManagementObject GetManagementObject(string caption)
		{
			return new ManagementClass("Win32_NetworkAdapterConfiguration")
					.GetInstances().
					Cast<ManagementObject>()
					.Where(managementObject => (bool)managementObject["IPEnabled"])
					.Where(managementObject => caption == managementObject["Caption"].ToString())
					.FirstOrDefault();
		}

		private static ManagementObject GetManagementObject(IPProperties ipProperties)
		{
			return new ManagementClass("Win32_NetworkAdapterConfiguration")
					.GetInstances().
					Cast<ManagementObject>()
					.Where(managementObject => (bool)managementObject["IPEnabled"])
					.Where(managementObject => ((string[])managementObject["IpAddress"])[0]
						.StartsWith(FirstThreeOctets(ipProperties) + "."))
					.FirstOrDefault();
		}

		private static string FirstThreeOctets(IPProperties ipProperties)
		{
			// Cuts at the last dot; for an address with no dot, LastIndexOf returns -1 and
			// Substring throws.
			return ipProperties.ipAddress.Substring(0, ipProperties.ipAddress.LastIndexOf("."));
		}


		/// <summary>
		/// The captions returned here are the strings that Create(string) accepts.
		/// </summary>
		public static string[] GetManagementObjects()
		{
			return new ManagementClass("Win32_NetworkAdapterConfiguration")
					.GetInstances().
					Cast<ManagementObject>()
					.Where(managementObject => (bool)managementObject["IPEnabled"])
					.Select(managementObject => managementObject["Caption"].ToString())
					.ToArray();
		}

		public void Enable(bool enable)
		{
			// Only adapters with a connection ID are searched, and the one whose Caption equals
			// the configuration's caption is kept.
			var mc = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter WHERE NetConnectionId != NULL");
			foreach (ManagementObject o in mc.Get())
			{
				if ((string)o["Caption"] != (string)_managementObject["Caption"])
					continue;
				_adapterObject = o;
				break;
			}
			if (_adapterObject != null)
			{
				// OS version 6.1 uses the adapter's WMI Enable or Disable method, and every other
				// version goes through the shell verbs.
				if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1)
				{
					_adapterObject.InvokeMethod(enable ? "Enable" : "Disable", null);
				}
				else
				{
					_enable = enable;
					// The shell work runs on an STA thread. Join waits at most two seconds, after
					// which Enable carries on even if the thread is still running.
					var thread = new Thread(EnableNetworkAdapterForWindowsXp);
					thread.SetApartmentState(ApartmentState.STA);
					thread.Start();
					thread.Join(2000);
				}
			}

			// This pause runs whether or not an adapter was found.
			Thread.Sleep(enable ? EnableSleep : DisableSleep);
		}

		private void EnableNetworkAdapterForWindowsXp()
		{
			// Shell.Application is created late-bound, and NameSpace 3 is the Control Panel
			// special folder that GetNetFolder searches.
			Type tShellApp = Type.GetTypeFromProgID("Shell.Application");
			object shellApp = Activator.CreateInstance(tShellApp);
			Shell32.Folder networkConnectionsFolder = GetNetFolder((Shell32.Folder)tShellApp.InvokeMember(
                "NameSpace", BindingFlags.InvokeMethod, null, shellApp, new object[] { 3 }));
			if (networkConnectionsFolder == null) return;
			Shell32.FolderItem lanConnection = GetLanConnection(networkConnectionsFolder, (string)_adapterObject["NetConnectionId"]);
			if (lanConnection == null) return;
			Shell32.FolderItemVerb enableVerb = null;
			Shell32.FolderItemVerb disableVerb = null;
			// The requested state decides the action: En&able is used to enable, and Disa&ble
			// to disable. Names must match exactly, including the ampersand.
			foreach (Shell32.FolderItemVerb fi in lanConnection.Verbs())
			{
				if (fi.Name == "En&able")
				{
					enableVerb = fi;
				}
				if (fi.Name == "Disa&ble")
				{
					disableVerb = fi;
				}
			}
			if (!_enable)
			{
				if (disableVerb != null)
					disableVerb.DoIt();
			}
			else if (enableVerb != null)
				enableVerb.DoIt();
			// Keeps the worker thread alive for a second after the verb is invoked.
			Thread.Sleep(1000);
		}

		/// <summary>
		/// Matches each shell item's display name against the WMI NetConnectionId and returns null
		/// when none is equal.
		/// </summary>
		private static Shell32.FolderItem GetLanConnection(Shell32.Folder netFolder, string netConnectionId)
		{
			return
				netFolder.Items().Cast<Shell32.FolderItem>()
					.FirstOrDefault(folderItem => folderItem.Name == netConnectionId);
		}

		/// <summary>
		/// Looks for an item named exactly Network Connections and returns null when there is none.
		/// GetFolder comes back as a plain IDispatch object, so it goes through dynamic to reach
		/// the Folder interface.
		/// </summary>
		private static Shell32.Folder GetNetFolder(Shell32.Folder controlPanelFolders)
		{
            return (Shell32.Folder)(dynamic)controlPanelFolders.Items().Cast<Shell32.FolderItem>()
                .Where(folderItem => folderItem.Name == "Network Connections")
                .Select(folderItem => folderItem.GetFolder)
                .FirstOrDefault();
		}

		#endregion
	}
}
