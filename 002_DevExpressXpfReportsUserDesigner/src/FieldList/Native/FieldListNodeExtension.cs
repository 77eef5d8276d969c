/*
 * Extension methods that classify field-list nodes by their TypeSpecifics (list, calculated field,
 * parameter) and find the diagram item for the parameter, calculated field or data source that a
 * node stands for. They also flatten nodes into DataInfo entries for binding. Flattening asks a
 * PropertiesProvider for a source's list item properties and goes one level into complex members.
 * Several methods cast the node's Owner to XRDiagramControl and read its root report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Browsing.Design;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using System.Collections;
using System.ComponentModel;
using DevExpress.Data.Browsing;
using DevExpress.Data.Extensions;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.Data;
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public static class FieldListNodeExtension {
		public static bool IsListNode(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			return node.TypeSpecifics == TypeSpecifics.List || node.TypeSpecifics == TypeSpecifics.Table || node.TypeSpecifics == TypeSpecifics.ServerModeView;
		}
		/// <summary>
		/// Returns null when the diagram's root report is not the given report. The checks run in
		/// this order. A parameter binding with a non-empty member maps to the parameter with that
		/// name. A calculated field node maps to the report field named by the last dot-separated
		/// segment of DataMember, so "Orders.Total" looks up "Total". A data source node that is
		/// not a server-mode view maps to its source, but only when that source is a component with
		/// a Site. Anything else gets null.
		/// </summary>
		public static DiagramItem GetDiagramItem(this FieldListNodeBase node, XtraReport report) {
			XRDiagramControl diagramControl = (XRDiagramControl)node.Owner;
			if(diagramControl.RootItem.XRObject != report) return null;
			ReportExtensions.BindingData bindingData = node.BindingData;
			if(bindingData != null && bindingData.Source is ParametersDataSource && !string.IsNullOrEmpty(bindingData.Member)) {
				Parameter parameter  = ParameterHelper.GetByName(((ParametersDataSource)bindingData.Source).Parameters, bindingData.Member);
				return diagramControl.ItemFactory((IComponent)parameter);
			}
			if(IsCalculatedFieldNode(node)) {
				return diagramControl.ItemFactory(report.CalculatedFields[report.CalculatedFields.FindIndex(x => x.Name == node.DataMember.Split('.').Last())]);
			}
			if (node.IsDataSourceNode && node.TypeSpecifics != TypeSpecifics.ServerModeView) {
				IComponent comp = node.DataSource as IComponent;
				return comp.If(x => x.Site != null).With(x => diagramControl.ItemFactory(x));
			}
			return null;
		}
		public static bool IsCalculatedFieldNode(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			return node.TypeSpecifics == TypeSpecifics.NumericCalculatedField || node.TypeSpecifics == TypeSpecifics.StringCalculatedField || node.TypeSpecifics == TypeSpecifics.DateTimeCalculatedField || node.TypeSpecifics == TypeSpecifics.BoolCalculatedField || node.TypeSpecifics == TypeSpecifics.UnboundNumericCalculatedField || node.TypeSpecifics == TypeSpecifics.UnboundDateTimeCalculatedField || node.TypeSpecifics == TypeSpecifics.UnboundStringCalculatedField;
		}
		public static bool IsParameterNode(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			// A server-mode view is never treated as a parameter node. For any other node, its
			// data source is compared by reference with the report's ParametersDataSource, since
			// both values are typed as object.
			if(node.TypeSpecifics == TypeSpecifics.ServerModeView) return false;
			XRDiagramControl diagramControl = (XRDiagramControl)node.Owner;
			XtraReport report = diagramControl.RootItem.XRObject;
			object parametersDataSource = report.ParametersDataSource;
			return node.DataSource == parametersDataSource;
		}
		public static bool CanDeleteNode(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			return node.IsCalculatedFieldNode() || node.IsParameterNode();
		}
		public static FieldListNodeBase GetContainer(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			// A table or list node is its own container; any other node reports its parent.
			if(node.TypeSpecifics == TypeSpecifics.Table || node.TypeSpecifics == TypeSpecifics.List) return node;
			return node.Parent;
		}
		public static Type GetNodeType(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			switch(node.TypeSpecifics) {
				case TypeSpecifics.String:
					return typeof(string);
				case TypeSpecifics.Integer:
					return typeof(int);
				case TypeSpecifics.Float:
					return typeof(float);
				case TypeSpecifics.Boolean:
					return typeof(bool);
				case TypeSpecifics.Date:
					return typeof(DateTime);
				case TypeSpecifics.Guid:
					return typeof(Guid);
			}
			// Any TypeSpecifics value not listed above, including list and calculated field kinds,
			// maps to object.
			return typeof(object);
		}
		public static bool IsComplex(this FieldListNodeBase fieldListNode) {
			return fieldListNode.Children.Any();
		}
		public static List<DataInfo> GetDataPairs(this IEnumerable<FieldListNodeBase> fieldListNodes) {
			List<DataInfo> result = new List<DataInfo>();
			// A list node adds its non-list properties, each taken one level further. A complex
			// node, one that has children, is taken one level down. Any other node is added as a
			// single entry labelled with its DisplayName.
			foreach(FieldListNodeBase node in fieldListNodes) {
				if(node.IsListNode()) {
					foreach(var pair in GetData(node.DataSource, node.DataMember, item => !item.IsListType)) {
						result.AddRange(GetNestedData(pair));
					}
				} else if(node.IsComplex()) {
					result.AddRange(GetNestedData(new DataInfo(node.DataSource, node.DataMember, node.DisplayName)));
				} else {
					result.Add(new DataInfo(node.DataSource, node.DataMember, node.DisplayName));
				}
			}
			return result;
		}
		static IList<DataInfo> GetNestedData(DataInfo dataPair) {
			// Only members that are neither lists nor complex are kept. If none remain, the pair
			// itself is returned, so the node still yields one entry.
			var result = GetData(dataPair.Source, dataPair.Member, (item) => !item.IsListType && !item.IsComplex);
			if(!result.Any()) {
				return new DataInfo[] { dataPair };
			}
			return result;
		}
		static DataInfo[] GetData(object dataSource, string dataMember, Predicate<IPropertyDescriptor> shouldCreateDataInfo) {
			IPropertyDescriptor[] properties = null;
			IPropertiesProvider provider = new PropertiesProvider(new DataContext(), null);
			using(provider as IDisposable) {
				// The properties arrive through this callback. The provider is disposed afterwards
				// when it implements IDisposable.
				provider.GetListItemProperties(dataSource, dataMember, (s, e) => properties = e.Properties);
			}
			List<DataInfo> infos = new List<DataInfo>(properties.Length);
			foreach(IPropertyDescriptor property in properties) {
				if(shouldCreateDataInfo(property))
					infos.Add(new DataInfo(dataSource, GetFullName(dataMember, property.Name), property.Name));
			}
			return infos.ToArray();
		}
		static string GetFullName(string dataMember, string name) {
			// A null or empty member yields the bare name; otherwise the two are joined with a
			// dot, so "Orders" and "Total" give "Orders.Total".
			return (dataMember == null || dataMember.Length <= 0) ? name : dataMember + "." + name;
		}
	}
}
