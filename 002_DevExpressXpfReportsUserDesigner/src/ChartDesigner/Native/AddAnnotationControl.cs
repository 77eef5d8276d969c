/*
 * A gallery that lists every AnnotationType value as a selectable tile and turns the chosen value
 * into a new annotation object. CreateGroups builds the tiles once, each carrying its enum value
 * as payload, and ConvertSelectedItem later maps that payload back to a fresh TextAnnotation or
 * ImageAnnotation instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class AddAnnotationControl : ChartDesignerGalleryControlBase {
		/// <summary>
		/// Group captions are hidden by default because CreateGroups puts every item into one
		/// untitled group.
		/// </summary>
		static AddAnnotationControl() {
			var registrator = DependencyPropertyRegistrator<AddAnnotationControl>.New();
			registrator.OverrideMetadata(IsGroupCaptionVisibleProperty, DefaultBoolean.False, null);
		}
		protected override object ConvertSelectedItem(object item) {
			// Throws if the payload is not an AnnotationType, e.g. a tile built elsewhere with
			// another payload type.
			Guard.ArgumentMatchType<AnnotationType>(item, "item");
			AnnotationType type = (AnnotationType)item;
			switch(type) {
				case AnnotationType.TextAnnotation:
					return new TextAnnotation();
				case AnnotationType.ImageAnnotation:
					return new ImageAnnotation();
			}
			// Any enum value other than the two handled ones yields no annotation; for example,
			// ImageAnnotation returns a new ImageAnnotation.
			return null;
		}
		protected override IEnumerable<ChartElementGroup> CreateGroups() {
			List<ChartElementGroup> groups = new List<ChartElementGroup>();
			List<ChartElementItem> items = new List<ChartElementItem>();
			var values = Enum.GetValues(typeof(AnnotationType));
			// An item is added for every enum value; a value not matched by the switch gets a null
			// caption and a null image.
			foreach(AnnotationType value in values) {
				string caption = null;
				ImageSource imageSource = null;
				switch(value) {
					case AnnotationType.TextAnnotation: {
						caption = ChartLocalizer.GetDefaultString(ChartStringId.TextAnnotation);
						imageSource = ReportDesignerImageLoader.GetImageSource("ChartDesigner/TextAnnotation");
						break;
					}
					case AnnotationType.ImageAnnotation: {
						caption = ChartLocalizer.GetDefaultString(ChartStringId.ImageAnnotation);
						imageSource = ReportDesignerImageLoader.GetImageSource("ChartDesigner/ImageAnnotation");
						break;
					}
				}
				items.Add(new ChartElementItem(caption, imageSource, value));
			}
			// The null caption pairs with the hidden group caption set in the static constructor.
			groups.Add(new ChartElementGroup(null, items));
			return groups;
		}
	}
}
