/*
 * Lets a StringDictionary be stored as an XML settings value, written as Item elements whose Name
 * attribute holds the key and whose text holds the value.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace IxsaRen.ReportIntegration.DexAssembly.Settings
{
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    [XmlRoot("Items")]
    public class SerializableStringDictionary : StringDictionary, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Items with a blank name or with no text node, such as an empty element, are skipped,
            // and a repeated name keeps its last value.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Item")
                {
                    var key = reader["Name"];

                    if (!string.IsNullOrWhiteSpace(key) && reader.Read() && reader.NodeType == XmlNodeType.Text)
                    {
                        this[key] = reader.Value;
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // StringDictionary keeps its keys lower-cased, so the names are written in lower case.
            foreach (DictionaryEntry pair in this)
            {
                writer.WriteStartElement("Item");
                writer.WriteAttributeString("Name", (string) pair.Key);
                writer.WriteValue((string) pair.Value);
                writer.WriteEndElement();
            }
        }
    }
}
