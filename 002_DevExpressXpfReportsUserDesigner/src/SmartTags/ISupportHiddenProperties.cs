/*
 * Internal contract with one check that takes a property name and a binding flag and answers true
 * or false.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
	interface ISupportHiddenProperties {
		bool ContainsProperty(string propertyName, bool isBindingProperty);
	}
}
