/*
 * Declares the constant XML format version string for this layer.
 */
using System.Xml.Serialization;

namespace Torsano.Elan.MNexusLayer
{
	public class NexusDefines
	{
		public const string currentXMLVersion = "1.0";
	}
}
