/*
 * Handles a change of a dynamic list lookup's data member as a reversible step. CreateInitialState
 * converts the chosen BindingData into a member string. DoChanges switches the lookup to that
 * member, re-resolves its display and value members through the field list, and returns a state
 * holding the previous data, display and value members. UndoChanges writes those saved members
 * back.
 */
using System;
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
using DevExpress.XtraReports.Parameters;
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	public class DynamicLookUpSettingsAffectDataMemberAction : DynamicLookUpsAffectDataPropertyAction {
		protected override DynamicLookUpsMemberState<TRoot, T> DoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state) {
			var lookups = state.GetLookUps();
			var result = new DynamicLookUpsMemberState<TRoot, T>(state.ParameterFinder, state.GetLookUpsFunc, state.FieldListNodesFinder, lookups.DataMember) {
				DisplayMember = lookups.DisplayMember,
				ValueMember = lookups.ValueMember
			};
			// Field data for the display and value members is looked up with the new data member
			// before any setting changes. It is converted back to strings only after DataMember is
			// assigned, so the converters see the lookup with its new member.
			var displayMemberData = GetFieldData(state.FieldListNodesFinder.FindItem(), lookups.DataSource, state.DataMember, lookups.DisplayMember);
			var valueMemberData = GetFieldData(state.FieldListNodesFinder.FindItem(), lookups.DataSource, state.DataMember, lookups.ValueMember);
			lookups.DataMember = state.DataMember;
			lookups.DisplayMember = new DynamicListLookUpSettingsFieldPropertyConverter().ConvertBack(displayMemberData, lookups) as string;
			lookups.ValueMember = new DynamicListLookUpSettingsFieldPropertyConverter().ConvertBack(valueMemberData, lookups) as string;
			return result;
		}
		protected override DynamicLookUpsMemberState<TRoot, T> UndoChanges<TRoot, T>(DynamicLookUpsMemberState<TRoot, T> state) {
			var lookups = state.GetLookUps();
			// The returned state carries only the current data member; its display and value
			// members are left unset.
			var result = new DynamicLookUpsMemberState<TRoot, T>(state.ParameterFinder, state.GetLookUpsFunc, state.FieldListNodesFinder, lookups.DataMember);
			lookups.DataMember = state.DataMember;
			lookups.DisplayMember = state.DisplayMember;
			lookups.ValueMember = state.ValueMember;
			return result;
		}
		protected override DynamicLookUpsMemberState<TRoot, T> CreateInitialState<TRoot, T>(TRoot component, IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent, IItemFinder<IEnumerable<FieldList.FieldListNodeBase>> fieldListNodesFinder, object value) {
			var data = (ReportExtensions.BindingData)value;
			var parameter = getComponent(component) as DynamicListLookUpSettings;
			var member = (string)new DataMemberPropertyConverter().ConvertBack(data, parameter);
			return new DynamicLookUpsMemberState<TRoot, T>(parameterFinder, getComponent, fieldListNodesFinder, member);
		}
	}
}
