/*
 * Immutable gallery group pairing an optional name with gauge styles; the styles are wrapped as
 * gallery items once, in an array.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGauges.Core.Customization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class GaugeGalleryGroup : ImmutableObject {
		public string Name { get; private set; }
		public IEnumerable<GaugeGalleryItem> Styles { get; private set; }
		public GaugeGalleryGroup(string name, IEnumerable<DashboardGaugeStyle> styles) {
			Name = name;
			Styles = styles.Select(x => new GaugeGalleryItem(x)).ToArray();
		}
	}
}
