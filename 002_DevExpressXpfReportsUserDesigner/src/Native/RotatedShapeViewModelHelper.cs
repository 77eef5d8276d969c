/*
 * Builds a static registry once, when the type is first used: each id in
 * ShapeFactory.ShapeNamesIds gets a new RotatedShape, paired with its view model. Shapes exposes
 * the registered shape instances, and GetViewModel looks them up.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System.Collections.Generic;
	using DevExpress.XtraPrinting.Shape.Native;

	public static class RotatedShapeViewModelHelper {
		static readonly IDictionary<RotatedShape, RotatedShapeViewModel> ShapesData;

		static RotatedShapeViewModelHelper() {
			ShapesData = new Dictionary<RotatedShape, RotatedShapeViewModel>();
			foreach(ShapeId shapeName in ShapeFactory.ShapeNamesIds)
				RegisterRotatedShape(shapeName);
		}

		public static IEnumerable<RotatedShape> Shapes {
			get { return ShapesData.Keys; }
		}

		public static RotatedShapeViewModel GetViewModel(RotatedShape rotatedShape) {
			// A shape that matches no registered key throws KeyNotFoundException.
			return ShapesData[rotatedShape];
		}

		private static void RegisterRotatedShape(ShapeId shapeId) {
			// Add throws if two ids produce equal shape keys.
			ShapesData.Add(ShapeFactory.Create(shapeId), new RotatedShapeViewModel(shapeId));
		}
	}
}
