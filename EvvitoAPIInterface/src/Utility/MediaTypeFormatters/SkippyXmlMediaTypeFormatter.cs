using System.Net.Http.Formatting;
using System.Xml.Serialization;

namespace Evvito.API.Interface.Utility.MediaTypeFormatters
{
    /// <summary>
    /// XML formatter that uses XmlSerializer and writes the XML declaration.
    /// </summary>
    public class SkippyXmlMediaTypeFormatter : XmlMediaTypeFormatter
    {
        public SkippyXmlMediaTypeFormatter()
        {
            // Use XmlSerializer rather than DataContractSerializer
            UseXmlSerializer = true;
            // The XML declaration is written ahead of the root element, and invalid XML characters
            // throw when written.
            WriterSettings.OmitXmlDeclaration = false;
            WriterSettings.CheckCharacters = true;
        }
        /// <summary>
        /// A fresh XmlSerializer per type, with no namespace or root overrides, so the types' own
        /// XmlRoot attributes decide the output.
        /// </summary>
        public override XmlSerializer CreateXmlSerializer(System.Type type)
        {
            return new XmlSerializer(type);
        }
    }
}
