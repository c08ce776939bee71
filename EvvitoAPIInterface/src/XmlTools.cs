using System;
using System.Xml;

namespace Evvito.API.Interface
{
    public static class XmlTools
    {
        /// <summary>
        /// Adds an "easy" element to a node. This is preferred to
        /// manually creating an XmlElement attached to a document.
        /// Nothing is added if contents is null.
        /// </summary>
        /// <param name="parent">Node to append new element to</param>
        /// <param name="name">Name of element to add</param>
        /// <param name="contents">Contents of element to add</param>
        /// <param name="targetns">Namespace of element to add</param>
        public static void EasyElement(XmlElement parent, string name, string contents, string targetns = "http://api.evvito.net/schemas/api/evvito-api-v0.4.xsd")
        {
            // A null value adds no element at all, whereas an empty string adds an empty element.
            if (contents != null)
            {
                // The new element must be created by the parent's owner document, or appending it
                // to parent throws.
                XmlDocument doc = parent.OwnerDocument;
                XmlElement element = doc.CreateElement(name, targetns);
                element.AppendChild(doc.CreateTextNode(contents));
                parent.AppendChild(element);
            }
        }

        /// <summary>
        /// Adds an "easy" element to a document fragment. This is preferred to
        /// manually creating an XmlElement attached to a document.
        /// Nothing is added if contents is null.
        /// </summary>
        /// <param name="parent">Node to append new element to</param>
        /// <param name="name">Name of element to add</param>
        /// <param name="contents">Contents of element to add</param>
        /// <param name="targetns">Namespace of element to add</param>
        public static void EasyElementa(XmlDocumentFragment parent, string name, string contents, string targetns = "http://api.evvito.net/schemas/api/evvito-api-v0.4.xsd")
        {
            // Same as EasyElement, but it appends to a fragment. Elements added this way appear in
            // the tree only once the fragment is inserted.
            if (contents != null)
            {
                XmlDocument doc = parent.OwnerDocument;
                XmlElement element = doc.CreateElement(name, targetns);
                element.AppendChild(doc.CreateTextNode(contents));
                parent.AppendChild(element);
            }
        }

        /// <summary>
        /// Converts a .NET Bool to an XML boolean value.
        /// </summary>
        /// <param name="i">Boolean value to translate</param>
        /// <returns>String representation of boolean arg passed</returns>
        public static string BoolToString(bool i)
        {
            // Lowercase literals match XML Schema boolean, unlike bool.ToString(), which gives
            // "True" and "False".
            return i ? "true" : "false";
        }
    }
}
