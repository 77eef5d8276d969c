/*
 * Handles a change of a dynamic list lookup's data source as a reversible step. CreateInitialState
 * stores the new value unconverted. DoChanges saves the current source and members in the returned
 * state and checks whether the current data member still exists under the new source. It then
 * assigns the source, the kept or cleared data member, and re-resolved display and value members.
 * UndoChanges restores all four saved values.
 */
using System;
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
using DevExpress.XtraReports.Parameters;
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	public class DynamicLookUpSettingsAffectDataSourceAction : DynamicLookUpsAffectDataPropertyAction {
		protected override DynamicLookUpsMemberState<TRoot, T> CreateInitialState<TRoot, T>(TRoot component, IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent,
			IItemFinder<IEnumerable<FieldListNodeBase>> fieldListNodesFinder, object newValue) {
			var lookups = getComponent(component) as DynamicListLookUpSettings;
			return new DynamicLookUpsMemberState<TRoot, T>(parameterFinder, getComponent, fieldListNodesFinder, newValue);
		}
		protected override DynamicLookUpsMemberState<TRoot, T> DoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state) {
			var lookups = state.GetLookUps();
			var result = new DynamicLookUpsMemberState<TRoot, T>(state.ParameterFinder, state.GetLookUpsFunc, state.FieldListNodesFinder, lookups.DataSource) {
				DataMember = lookups.DataMember,
				DisplayMember = lookups.DisplayMember,
				ValueMember = lookups.ValueMember
			};
			// All field list lookups run before the lookup settings are changed. memberData is
			// null when the data member is not found, and the display and value members are then
			// resolved with a null member.
			var memberData = GetMemberData(state.FieldListNodesFinder.FindItem(), state.DataSource, lookups.DataMember);
			var displayMemberData = GetFieldData(state.FieldListNodesFinder.FindItem(), lookups.DataSource, memberData.With(x => x.Member), lookups.DisplayMember);
			var valueMemberData = GetFieldData(state.FieldListNodesFinder.FindItem(), lookups.DataSource, memberData.With(x => x.Member), lookups.ValueMember);
			lookups.DataSource = state.DataSource;
			// With returns null for a null input, so the existing DataMember survives only when it
			// was found under the new source. For example, a member absent from the new source's
			// field list becomes null.
			lookups.DataMember = memberData.With(x => lookups.DataMember);
			lookups.DisplayMember = new DynamicListLookUpSettingsFieldPropertyConverter().ConvertBack(displayMemberData, lookups) as string;
			lookups.ValueMember = new DynamicListLookUpSettingsFieldPropertyConverter().ConvertBack(valueMemberData, lookups) as string;
			return result;
		}
		protected override DynamicLookUpsMemberState<TRoot, T> UndoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state) {
			var lookups = state.GetLookUps();
			var result = new DynamicLookUpsMemberState<TRoot, T>(state.ParameterFinder, state.GetLookUpsFunc, state.FieldListNodesFinder, lookups.DataSource);
			lookups.DataSource = state.DataSource;
			lookups.DataMember = state.DataMember;
			lookups.DisplayMember = state.DisplayMember;
			lookups.ValueMember = state.ValueMember;
			return result;
		}
		/// <summary>
		/// Returns null when there is no data source or the member is empty. Otherwise it searches
		/// the field list hierarchy, descending through Children, for a node matching the data
		/// source and member. It returns the built BindingData only when a match is found.
		/// </summary>
		ReportExtensions.BindingData GetMemberData(IEnumerable<FieldListNodeBase> nodes, object datasource, string dataMember) {
			if(datasource == null || string.IsNullOrEmpty(dataMember))
				return null;
			var bindingData = new ReportExtensions.BindingData(datasource, dataMember);
			var pathProvider = new BindingDataHierarchicalPathProvider();
			var locator = new HierarchicalDataLocator(nodes, nameof(ReportExtensions.BindingData), "Children", null, pathProvider);
			return locator.FindItemByValue(bindingData).With(x => bindingData);
		}
	}
}
