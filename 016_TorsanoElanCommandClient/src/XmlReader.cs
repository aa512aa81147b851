/*
 * Scans an XML file forward for the first element with the given name and returns the value of the
 * node after its start tag, or the default when none matches.
 */
using System.Xml;

namespace Torsano.Elan.CommandClient
{
    public class XmlReader
    {
        public static string ExtractNodeFromXml(string xmlFile, string nodeName, string defaultValue)
        {
            using (XmlTextReader reader = new XmlTextReader(xmlFile))
            {
                // With no resolver, external resources such as a DTD are not fetched.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == nodeName)
                        {
                            // For <Version>1.2</Version> the next node is the text, giving "1.2";
                            // another kind of node there has its own Value returned.
                            reader.Read();
                            return reader.Value;
                        }
                    }
                }
            }
            return defaultValue;
        }
    }
}
