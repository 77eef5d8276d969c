/*
 * Holds the state that the initial-state factory creates and the do and undo steps of a dynamic
 * look-ups change receive. The state includes finders for the parameter and the field list nodes,
 * the selector that gets the look-up settings, and the data source or data member being applied.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.XtraReports.Parameters;
using System;
using System.Collections.Generic;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    public class DynamicLookUpsMemberState<TRoot, T> {
        public Func<TRoot, T> GetLookUpsFunc { get; private set; }
        public bool IgnoreDataSource { get; private set; }
        public IItemFinder<TRoot> ParameterFinder { get; private set; }
        public IItemFinder<IEnumerable<FieldListNodeBase>> FieldListNodesFinder { get; private set; }
        public object DataSource { get; private set; }
        public string DataMember { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        /// <summary>
        /// This overload takes a string data member, while the other public constructor sets the
        /// data source instead, so each state is built with one of the two.
        /// </summary>
        public DynamicLookUpsMemberState(IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent, IItemFinder<IEnumerable<FieldListNodeBase>> fieldListNodesFinder, string dataMember)
            : this(parameterFinder, getComponent, fieldListNodesFinder) {
            DataMember = dataMember;
        }
        public DynamicLookUpsMemberState(IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent, IItemFinder<IEnumerable<FieldListNodeBase>> fieldListNodesFinder, object dataSource)
            : this(parameterFinder, getComponent, fieldListNodesFinder) {
            DataSource = dataSource;
        }
        private DynamicLookUpsMemberState(IItemFinder<TRoot> parameterFinder, Func<TRoot, T> getComponent, IItemFinder<IEnumerable<FieldListNodeBase>> fieldListNodesFinder) {
            this.GetLookUpsFunc = getComponent;
            this.ParameterFinder = parameterFinder;
            this.FieldListNodesFinder = fieldListNodesFinder;
        }
        public DynamicListLookUpSettings GetLookUps() {
            // The parameter is looked up on each call. The as-cast gives null when the settings
            // are not DynamicListLookUpSettings.
            var item = ParameterFinder.FindItem();
            var lookUpSetting = GetLookUpsFunc(item) as DynamicListLookUpSettings;
            return lookUpSetting;
        }
    }
}
