/*
 * Wraps one XmlDocument tied to a file path: the constructor loads the file if it exists, callers
 * search or change the in-memory tree, and Save writes the whole tree back to that same path.
 */
namespace TaskScheduler.Model
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    public class XmlHelper
    {
        private string _path;

        public XmlDocument Document { get; private set; }

        public XmlHelper(string path)
        {
            this._path = path;
            this.Document = new XmlDocument();
            // A missing file leaves an empty document, so searches find nothing and InsertNode
            // fails.
            if (File.Exists(path))
            {
                this.Document.Load(path);
            }
        }

        public XmlElement GetElementsByNameAttribute(string elementName, string attributeName, string value)
        {
            foreach (XmlElement xmlElement in this.Document.GetElementsByTagName(elementName))
            {
                XmlAttribute attribute = xmlElement.Attributes[attributeName];
                // Returns the first match in document order; elements without the attribute are
                // skipped, and a null value never matches.
                if (attribute != null && attribute.Value == value)
                {
                    return xmlElement;
                }
            }
            return null;
        }

        public void InsertNode(string parentName, string nodeName, string innerText, Dictionary<string, string> attributes)
        {
            XmlElement xmlElement = this.Document.CreateElement(nodeName);
            xmlElement.InnerText = innerText;
            foreach (KeyValuePair<string, string> attribute in attributes)
            {
                xmlElement.SetAttribute(attribute.Key, attribute.Value);
            }
            // Appends under the first element named parentName, and throws when there is none.
            this.Document.GetElementsByTagName(parentName)[0].AppendChild(xmlElement);
        }

        public void Save()
        {
            this.Document.Save(this._path);
        }
    }
}
