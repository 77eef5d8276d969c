/*
 * Attaches a PropertyGridKey value to a property declaration. The key is fixed at construction and
 * can only be read back.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class PropertyGridKeyAttribute : Attribute {
		readonly PropertyGridKey propertyGridKey;
		public PropertyGridKeyAttribute(PropertyGridKey propertyGridKey) {
			this.propertyGridKey = propertyGridKey;
		}
		public PropertyGridKey PropertyGridKey { get { return propertyGridKey; } }
	}
}
