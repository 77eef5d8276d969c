/*
 * Wraps an OLAP connection string builder so the provider, server, catalog and cube values can be
 * edited through alternative properties that carry display names and a ProviderTypeConverter.
 */
using DevExpress.XtraPivotGrid.Data;
using System.ComponentModel;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native
{
    public class SafeOLAPConnectionStringBuilder : OLAPConnectionStringBuilder
    {
        public SafeOLAPConnectionStringBuilder() { }

        public SafeOLAPConnectionStringBuilder(string fullConnectionString)
            : base(fullConnectionString) { }

        /// <summary>
        /// Each Safe property reads and writes the matching base property directly, so edits land
        /// in the same builder state as the inherited property. All four use ProviderTypeConverter
        /// and SkipDesignTimeMessageBox.
        /// </summary>
        [TypeConverter(typeof(ProviderTypeConverter))]
        [SkipDesignTimeMessageBox]
        [DisplayName("Provider")]
        public string SafeProvider { get { return base.Provider; } set { base.Provider = value; } }

        [TypeConverter(typeof(ProviderTypeConverter))]
        [SkipDesignTimeMessageBox]
        [DisplayName("Server Name")]
        public string SafeServerName { get { return base.ServerName; } set { base.ServerName = value; } }

        [TypeConverter(typeof(ProviderTypeConverter))]
        [SkipDesignTimeMessageBox]
        [DisplayName("Catalog Name")]
        public string SafeCatalogName { get { return base.CatalogName; } set { base.CatalogName = value; } }

        [TypeConverter(typeof(ProviderTypeConverter))]
        [SkipDesignTimeMessageBox]
        [DisplayName("Cube Name")]
        public string SafeCubeName { get { return base.CubeName; } set { base.CubeName = value; } }
    }
}
