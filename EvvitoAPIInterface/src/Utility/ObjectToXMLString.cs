/*
 * Serializes any object to an XML string as soon as it is constructed, and keeps both the object
 * and the resulting text.
 */
using System.IO;
using System.Xml.Serialization;

namespace Evvito.API.Interface.Utility
{
    /// <summary>
    /// This class takes any object and serializes it.
    /// </summary>
    public class ObjectToXMLString
    {
        public object MyObject { get; set; }
        public string XML { get; set; }

        public ObjectToXMLString(object MyObject)
        {
            this.MyObject = MyObject;
            // The serializer uses the object's runtime type, so a null argument throws here.
            XmlSerializer xmlSerializer = new XmlSerializer(this.MyObject.GetType());

            using (StringWriter textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, this.MyObject);

                // Because a StringWriter is used, the XML declaration names utf-16.
                this.XML = textWriter.ToString();
            }
        }
    }
}
