/*
 * Converts objects to and from XML text with XmlSerializer, writing indented output without an XML
 * declaration or xsi/xsd namespace attributes.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace IxsaRen.ReportIntegration.DexAssembly.Utility
{
    static class XmlConvert
    {
        static internal string SerializeObject(object source)
        {
            // The runtime type is used, so a derived object serializes with its own members; a
            // null source throws NullReferenceException here.
            XmlSerializer serializer = new XmlSerializer(source.GetType());
            // A single empty qualified name suppresses the default xmlns:xsi and xmlns:xsd
            // declarations on the root.
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
            XmlWriterSettings settings = new XmlWriterSettings()
            {
                Indent = true,
                IndentChars = "  ",
                OmitXmlDeclaration = true
            };
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
                {
                    serializer.Serialize(writer, source, namespaces);
                    return stringWriter.ToString();
                }
            }
        }

        static internal T DeserializeObject<T>(string source)
        {
            // The XML root must match T; malformed or mismatched input raises
            // InvalidOperationException from Deserialize.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (TextReader reader = new StringReader(source))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

    }
}
