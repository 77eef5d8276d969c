/*
 * Configures SafeOLAPConnectionStringBuilder for the property grid. Four Safe-prefixed connection
 * properties stay visible, while the four plain properties of the same names are hidden. All eight
 * use StubTypeConverter.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SafeOLAPConnectionStringBuilderMetadata : IMetadataProvider<SafeOLAPConnectionStringBuilder> {
        public void BuildMetadata(MetadataBuilder<SafeOLAPConnectionStringBuilder> builder) {
            // The four visible Safe properties are catalog, server, provider and cube. Each
            // matches one hidden plain property below.
            builder.Property(x => x.SafeCatalogName).TypeConverter<StubTypeConverter>();
            builder.Property(x => x.SafeServerName).TypeConverter<StubTypeConverter>();
            builder.Property(x => x.SafeProvider).TypeConverter<StubTypeConverter>();
            builder.Property(x => x.SafeCubeName).TypeConverter<StubTypeConverter>();
            // Hidden() removes the plain properties from the grid, but they still get
            // StubTypeConverter, so all eight properties share one converter.
            builder.Property(x => x.CatalogName).Hidden().TypeConverter<StubTypeConverter>();
            builder.Property(x => x.ServerName).Hidden().TypeConverter<StubTypeConverter>();
            builder.Property(x => x.Provider).Hidden().TypeConverter<StubTypeConverter>();
            builder.Property(x => x.CubeName).Hidden().TypeConverter<StubTypeConverter>();
        }
    }
}
