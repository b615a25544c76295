using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// A string dictionary that a user setting can store as XML: one item element per entry,
    /// holding key and value attributes.
    /// </summary>
    public class SerializableStringDictionary : Dictionary<string, string>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (empty)
            {
                return;
            }
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                this[reader.GetAttribute("key")] = reader.GetAttribute("value");
                reader.Skip();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (KeyValuePair<string, string> entry in this)
            {
                writer.WriteStartElement("item");
                writer.WriteAttributeString("key", entry.Key);
                writer.WriteAttributeString("value", entry.Value);
                writer.WriteEndElement();
            }
        }
    }
}
