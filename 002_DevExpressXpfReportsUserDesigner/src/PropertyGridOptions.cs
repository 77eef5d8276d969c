/*
 * Holds two property grid settings as WPF dependency properties, with the office-inspired grid on
 * and favorite properties off by default, plus a XAML markup extension that builds a new options
 * object with those same defaults.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public class PropertyGridOptions : Freezable {
		public static readonly DependencyProperty UseOfficeInspiredPropertyGridProperty;
		public static readonly DependencyProperty ShowFavoritePropertiesProperty;

		static PropertyGridOptions() {
			DependencyPropertyRegistrator<PropertyGridOptions>.New()
				.Register(d => d.UseOfficeInspiredPropertyGrid, out UseOfficeInspiredPropertyGridProperty, true)
				.Register(d => d.ShowFavoriteProperties, out ShowFavoritePropertiesProperty, false);
		}

		/// <summary>
		/// Uses the runtime type, so cloning a subclass yields that subclass rather than the base
		/// options type.
		/// </summary>
		protected override Freezable CreateInstanceCore() {
			return (Freezable)Activator.CreateInstance(GetType());
		}
		/// <summary>
		/// Returning false tells WPF the object cannot be frozen, so its values stay settable after
		/// it is shared or cloned.
		/// </summary>
		protected override bool FreezeCore(bool isChecking) {
			return false;
		}
		public bool UseOfficeInspiredPropertyGrid {
			get { return (bool)GetValue(UseOfficeInspiredPropertyGridProperty); }
			set { SetValue(UseOfficeInspiredPropertyGridProperty, value); }
		}
		public bool ShowFavoriteProperties {
			get { return (bool)GetValue(ShowFavoritePropertiesProperty); }
			set { SetValue(ShowFavoritePropertiesProperty, value); }
		}
	}
	public class PropertyGridOptionsExtension: MarkupExtension {
		public bool UseOfficeInspiredPropertyGrid { get; set; }
		public bool ShowFavoriteProperties { get; set; }
		public PropertyGridOptionsExtension() {
			UseOfficeInspiredPropertyGrid = true;
			ShowFavoriteProperties = false;
		}
		/// <summary>
		/// Every call returns a fresh instance, so two XAML uses never share one options object.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new PropertyGridOptions() { UseOfficeInspiredPropertyGrid = UseOfficeInspiredPropertyGrid, ShowFavoriteProperties = ShowFavoriteProperties };
		}
	}
}
