using System;
using System.IO;
using System.Xml.Serialization;

namespace CommonControls.XmlSerialization
{
    public class XmlSerialization
    {
        /// <summary>
        /// Serializes the object to xml file.
        /// </summary>
        /// <param name="filename">Full path of the output file.</param>
        /// <param name="object">Object to serialize.</param>
        public static void Serialize(string filename, Object @object)
        {
            // Uses the runtime type, so derived members are written. A null object fails here,
            // before any file is opened.
            XmlSerializer serializer = new XmlSerializer(@object.GetType());

            FileStream fs = null;
            try
            {
                // FileMode.Create overwrites an existing file.
                fs = new FileStream(filename, FileMode.Create);
                serializer.Serialize(fs, @object);
                fs.Close();
            }
            catch (Exception e)
            {
                // Closes the stream and rethrows a plain Exception that carries only the messages.
                CloseStreamAndThrow(fs, e);
            }
        }

        /// <summary>
        /// Deserializes Xml file to object.
        /// </summary>
        /// <param name="fileName">Full path of the xml file to be deserialize.</param>
        /// <param name="type">Type of the object.</param>
        public static Object Deserialize(String fileName, Type type)
        {
            // OpenOrCreate creates a missing file. The resulting empty stream returns null instead
            // of failing.
            using (FileStream stream = new FileStream(fileName, FileMode.OpenOrCreate))
            {
                return Deserialize(stream, type);
            }
        }

        /// <summary>
        /// Deserializes Xml file to object.
        /// </summary>
        /// <param name="reader"> Stream to load the settings.</param>
        /// <param name="type">Type of the object.</param>
        public static Object Deserialize(Stream reader, Type type)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            // These handlers throw, so any XML not matching the type aborts loading. XmlSerializer
            // wraps the handler's exception, so its text arrives as the inner message.
            serializer.UnknownElement += new XmlElementEventHandler(serializer_UnknownElement);
            serializer.UnknownNode += new XmlNodeEventHandler(serializer_UnknownNode);
            serializer.UnknownAttribute += new XmlAttributeEventHandler(serializer_UnknownAttribute);
            try
            {
                // The stream must support Length. An empty stream yields null.
                return (reader.Length > 0) ? serializer.Deserialize(reader) : null;
            }
            catch (Exception e)
            {
                CloseStreamAndThrow(reader, e);
            }
            return null;
        }

        private static void CloseStreamAndThrow(Stream fs, Exception e)
        {
            // Closes the given stream, including one passed in by the caller.
            if (fs != null) fs.Close();
            String message = e.Message;
            if (e.InnerException != null)
            {
                message += String.Format(Strings.ExceptionDisplay, e.InnerException.Message);
            }
            throw new Exception(message);
        }

        protected static void serializer_UnknownElement(object sender, XmlElementEventArgs e)
        {
            throw new Exception(String.Format(Strings.UnknownElement_, e.Element.ToString(), e.ExpectedElements));
        }

        protected static void serializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            throw new Exception(String.Format(Strings.UnknownNode_, e.Name, e.Text));
        }

        protected static void serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            throw new Exception(String.Format(CommonControls.Strings.UnknownAttribute_, e.Attr.Name, e.Attr.Value));
        }
    }
}
