/*
 * Builds the column list for a filter-string editor from a data container's data source and
 * publishes it as the read-only SourceControl value; it also supplies an image dialog service that
 * turns a chosen file into an image source. Assigning ReportModel calls the abstract
 * OnSourceChanged, where derived editors react to the new report. SetSourceControl reads
 * ReportModel.XRObject, so ReportModel must be set before it is called. The column data goes into
 * the inherited PropertyList, is checked by ValidateAndSet, and is then wrapped in a
 * FilterColumnsProvider.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using System.Windows;
using DevExpress.Data.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Native.Data;
using DevExpress.Data.Browsing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraReports.Wizard.Native;
using DevExpress.Data;
using DevExpress.Data.Browsing.Design.Native.DefaultConfigurator.ExtendedPropertiesConfigurator;
using DevExpress.Data.Native.Linq;
using System.ComponentModel;
using DevExpress.Services.Implementation;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.DataAccess.Native;
using System.Drawing;
using DevExpress.Utils;
using System.Windows.Interop;
using DevExpress.Xpf.DataAccess;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.DataAccess.Native.Editors;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public abstract class FilterStringEditorWithSourceControl : FilterStringUITypeEditorBase {
		public static readonly DependencyProperty ReportModelProperty;
		protected static readonly DependencyPropertyKey SourceControlPropertyKey;

		public static readonly DependencyProperty SourceControlProperty;
		protected abstract void OnSourceChanged();

		/// <summary>
		/// Registers SourceControl as read-only with a null default, and ReportModel with a null
		/// default and a change callback that runs OnSourceChanged.
		/// </summary>
		static FilterStringEditorWithSourceControl() {
			DependencyPropertyRegistrator<FilterStringEditorWithSourceControl>.New()
				.RegisterReadOnly(d => d.SourceControl, out SourceControlPropertyKey, out SourceControlProperty, (object)null)
				.Register(d => d.ReportModel, out ReportModelProperty, (XtraReportDiagramItem)null, d => d.OnSourceChanged())
				.OverrideDefaultStyleKey();
		}

		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}

		public object SourceControl {
			get { return GetValue(SourceControlProperty); }
			private set { SetValue(SourceControlPropertyKey, value); }
		}

		/// <summary>
		/// Returns with nothing changed when the container has no effective data source. Otherwise
		/// only non-list properties under the container's data member become columns, so nested
		/// collections are left out. Columns are appended to PropertyList, which this method does
		/// not clear first.
		/// </summary>
		protected void SetSourceControl(IDataContainer dataContainer) {
			object effectiveDataSource = dataContainer.GetEffectiveDataSource();
			if(effectiveDataSource == null)
				return;
			XRDataContextServiceBase dataContextService = new XRDataContextServiceBase(ReportModel.XRObject);
			DataContext dataContext = dataContextService.CreateDataContext(new DataContextOptions(true, true));
			PropertyDescriptor[] properties = new DataContextUtils(dataContext).GetDisplayedProperties(effectiveDataSource,
				BindingHelper.JoinStrings(".", dataContainer.DataMember, string.Empty), x => !BindingHelper.IsList(x));
			foreach(PropertyDescriptor property in properties)
				PropertyList.Add(new ColumnData(property));
			// Validation runs before SourceControl is published, so the provider is built over the
			// checked list.
			ValidateAndSet();
			SetValue(SourceControlPropertyKey, new FilterColumnsProvider(PropertyList));
		}
	}
	public class ImageDialogService : ImageUrlDialogService {
		/// <summary>
		/// Treats the base result as a file path, loads that image and converts it to a WPF image
		/// source; any failure while loading or converting returns null.
		/// </summary>
		internal override object GetImageValue(string imagePath) {
			try {
				return Image.FromFile((string)base.GetImageValue(imagePath)).With(x => WinImageHelper.GetImageSource(x));
			} catch {
				return null;
			}
		}
	}
}
