/*
 * Holds an IPv4 address and subnet mask as strings for NetworkConnection.
 */
namespace ChangeIP
{
	public struct IPProperties
	{
		#region Properties

		public string ipAddress { get; set; }
		public string subnetMask { get; set; }

		#endregion Properties
	}
}
