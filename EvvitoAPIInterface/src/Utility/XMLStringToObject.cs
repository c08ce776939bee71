using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Evvito.API.Interface.Utility
{
    /// <summary>
    /// This class takes an object that has already been serialized as
    /// an XML string and deserializes it.
    /// </summary>
    public class XMLStringToObject
    {
        public object MyObject { get; set; }
        public string XML { get; set; }

        /// <summary>
        /// MyObject serves only to supply the target type and is then replaced by the deserialized
        /// instance. Malformed or mismatched XML throws InvalidOperationException.
        /// </summary>
        public XMLStringToObject(object MyObject, string XML)
        {
            this.MyObject = MyObject;
            this.XML = XML;
            XmlSerializer xmlSerializer = new XmlSerializer(this.MyObject.GetType());
            // DTDs are rejected and no external resolver is used, so documents with DOCTYPE
            // declarations fail rather than load entities.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };

            using (StringReader textReader = new StringReader(this.XML))
            using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
            {
                this.MyObject = xmlSerializer.Deserialize(xmlReader);
            }
        }
    }
}
