using System.Configuration;
using IxsaRen.ReportIntegration.DexAssembly.Settings;

namespace IxsaRen.ReportIntegration.DexAssembly.Properties
{
    /// <summary>
    /// The user's saved window layouts (grid columns, grid sizes, window placement).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        public SerializableStringDictionary DataGridColumnSettings
        {
            get => (SerializableStringDictionary)this[nameof(DataGridColumnSettings)];
            set => this[nameof(DataGridColumnSettings)] = value;
        }

        [UserScopedSetting]
        public SerializableStringDictionary GridSizeSettings
        {
            get => (SerializableStringDictionary)this[nameof(GridSizeSettings)];
            set => this[nameof(GridSizeSettings)] = value;
        }

        [UserScopedSetting]
        public SerializableStringDictionary WindowPlacementSettings
        {
            get => (SerializableStringDictionary)this[nameof(WindowPlacementSettings)];
            set => this[nameof(WindowPlacementSettings)] = value;
        }
    }
}
