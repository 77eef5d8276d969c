/*
 * Supplies the Entity Framework parameter editor base with the data source and parameters of the
 * DBSetFilter bound through the DBSetFilter property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Data;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class EFFilterParameterCollectionUITypeEditor : EFParameterCollectionUITypeEditorBase {
        public static readonly DependencyProperty DBSetFilterProperty;

        static EFFilterParameterCollectionUITypeEditor() {
            DependencyPropertyRegistrator<EFFilterParameterCollectionUITypeEditor>.New()
                .Register(d => d.DBSetFilter, out DBSetFilterProperty, null);
        }

        public DBSetFilter DBSetFilter {
            get { return (DBSetFilter)GetValue(DBSetFilterProperty); }
            set { SetValue(DBSetFilterProperty, value); }
        }

        /// <summary>
        /// Walks two owner levels up from the filter to reach its data source; returns null when no
        /// filter is set.
        /// </summary>
        protected override EFDataSource GetDataSource() {
            return DBSetFilter?.Owner.Owner;
        }

        /// <summary>
        /// Wraps each filter parameter as an EFParameter view model. ToArray takes a snapshot when
        /// the editor loads, and a null filter gives null.
        /// </summary>
        protected override IEnumerable<IParameter> GetParameters() {
            return DBSetFilter?.Parameters.Select(x => ParameterViewModel.Create(new EFParameter(x), DBSetFilter.Parameters)).ToArray();
        }
    }
}
