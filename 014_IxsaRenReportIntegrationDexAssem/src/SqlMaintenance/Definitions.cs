/*
 * Maps the two XML data files to objects through XmlSerializer: OlympicSqlObjects is a flat list
 * of Object elements, and OlympicSqlTables lists Table elements, each with repeated TableVersion
 * and AlterTableScript children. Every collection starts empty, so a file without those elements
 * still gives an empty list, not null.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance
{
    /// <summary>
    /// The objects the product installs (Data/OlympicSqlObjects.xml).
    /// </summary>
    [XmlRoot("OlympicSqlObjects")]
    public class OlympicSqlObjects
    {
        /// <summary>
        /// XmlElement on a collection puts the items straight under the root as repeated Object
        /// elements, with no wrapping element.
        /// </summary>
        [XmlElement("Object")]
        public Collection<OlympicSqlObject> Objects { get; set; } = new Collection<OlympicSqlObject>();
    }

    public class OlympicSqlObject
    {
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// The attribute text must match an ObjectType member name exactly; any other text makes
        /// deserialization fail.
        /// </summary>
        [XmlAttribute]
        public ObjectType Type { get; set; }

        [XmlAttribute]
        public ObjectDatabase Database { get; set; }

        /// <summary>
        /// Read as a short, so an attribute outside -32768 to 32767 fails deserialization.
        /// </summary>
        [XmlAttribute]
        public short DependencyLevel { get; set; }
    }

    /// <summary>
    /// The tables the product installs, with the checksum of each version (Data/OlympicSqlTables.xml).
    /// </summary>
    [XmlRoot("OlympicSqlTables")]
    public class OlympicSqlTables
    {
        [XmlElement("Table")]
        public Collection<OlympicSqlTable> Tables { get; set; } = new Collection<OlympicSqlTable>();
    }

    public class OlympicSqlTable
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string SqlName { get; set; }

        /// <summary>
        /// Read as an XML boolean, written true, false, 1 or 0.
        /// </summary>
        [XmlAttribute]
        public bool Transform { get; set; }

        [XmlElement("TableVersion")]
        public Collection<OlympicSqlTableVersion> TableVersions { get; set; } = new Collection<OlympicSqlTableVersion>();

        [XmlElement("AlterTableScript")]
        public Collection<OlympicSqlAlterTableScript> AlterTableScripts { get; set; } = new Collection<OlympicSqlAlterTableScript>();
    }

    public class OlympicSqlTableVersion
    {
        [XmlAttribute("Version")]
        public string VersionText { get; set; }

        /// <summary>
        /// Parsed again on each read and never serialized, so a missing or malformed Version
        /// attribute throws here rather than when the file loads; "2.1.0" gives major 2, minor 1,
        /// build 0.
        /// </summary>
        [XmlIgnore]
        public Version Version => Version.Parse(VersionText);

        /// <summary>
        /// Kept as text; nothing here checks its format.
        /// </summary>
        [XmlAttribute]
        public string Checksum { get; set; }
    }

    public class OlympicSqlAlterTableScript
    {
        [XmlAttribute]
        public string DisplayName { get; set; }

        [XmlAttribute]
        public string ScriptName { get; set; }
    }
}
