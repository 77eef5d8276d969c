/*
 * Page-setup wizard view model that holds the paper kind, custom width and height, four margins,
 * measurement unit and orientation, and talks to its presenter only through
 * IConfigureReportPageSettingsPageView. Each bindable property routes a change through its
 * On...Changed handler, which raises a matching private event that the interface exposes for
 * subscription. Initialize fills the paper-size and unit lists, and SetDisplayFormat sets the
 * editor mask and format string. Width and height are validated through the metadata rules. Margin
 * and size changes also re-notify width and height so their bindings re-read the values and
 * errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq.Expressions;
using DevExpress.Data;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	/// <summary>
	/// ImplementIDataErrorInfo makes the generated proxy report the BuildMetadata rules as
	/// IDataErrorInfo errors, which is how the width and height checks reach the editors.
	/// </summary>
	[POCOViewModel(ImplementIDataErrorInfo = true)]
	public class ConfigureReportPageSettingsPage : WizardPageBase, IConfigureReportPageSettingsPageView, IReportWizardPage {
		public override string Description {
			get { return ReportDesignerStringId.ReportWizard_ConfigureReportPageSettingsPage.GetString(); }
		}
		public IEnumerable<PaperSize> PaperSizes { get; set; }
		[BindableProperty(OnPropertyChangedMethodName = "OnOrientationChanged")]
		public virtual bool Landscape { get; set; }
		[BindableProperty(OnPropertyChangedMethodName = "OnPaperKindChanged")]
		public virtual PaperKind PaperKind { get; set; }
		[BindableProperty(OnPropertyChangedMethodName = "OnPaperSizeChanged")]
		public virtual float PaperWidth { get; set; }
		[BindableProperty(OnPropertyChangedMethodName = "OnPaperSizeChanged")]
		public virtual float PaperHeight { get; set; }
		[BindableProperty(OnPropertyChangedMethodName = "OnLeftMarginChanged")]
		public virtual float LeftMargin { get; set; }
		[BindableProperty(OnPropertyChangedMethodName = "OnRightMarginChanged")]
		public virtual float RightMargin { get; set; }
		[BindableProperty(OnPropertyChangedMethodName = "OnTopMarginChanged")]
		public virtual float TopMargin { get; set; }
		[BindableProperty(OnPropertyChangedMethodName = "OnBottomMarginChanged")]
		public virtual float BottomMargin { get; set; }
		[BindableProperty(OnPropertyChangedMethodName = "OnUnitChanged")]
		public virtual GraphicsUnit Unit { get; set; }
		/// <summary>
		/// Recomputed on every paper kind change, and true only while PaperKind is Custom.
		/// </summary>
		public virtual bool IsPageSizeItemEnabled { get; set; }
		public virtual string DisplayFormat { get; set; }
		public virtual string Mask { get; set; }
		public virtual IEnumerable<GraphicsUnitInfo> Units { get; protected set; }
		/// <summary>
		/// Private backing events; the interface events below are implemented explicitly, so
		/// handlers can be attached only through a reference typed as the view interface.
		/// </summary>
		event EventHandler paperKindChanged;
		event EventHandler paperSizeChanged;
		event EventHandler unitChanged;
		event EventHandler orientationChanged;
		event EventHandler<MarginChangedEventArgs> marginChanged;
		event EventHandler IConfigureReportPageSettingsPageView.PaperKindChanged {
			add { paperKindChanged += value; }
			remove { paperKindChanged -= value; }
		}
		event EventHandler IConfigureReportPageSettingsPageView.PaperSizeChanged {
			add { paperSizeChanged += value; }
			remove { paperSizeChanged -= value; }
		}
		event EventHandler IConfigureReportPageSettingsPageView.UnitChanged {
			add { unitChanged += value; }
			remove { unitChanged -= value; }
		}
		event EventHandler IConfigureReportPageSettingsPageView.OrientationChanged {
			add { orientationChanged += value; }
			remove { orientationChanged -= value; }
		}
		event EventHandler<MarginChangedEventArgs> IConfigureReportPageSettingsPageView.MarginChanged {
			add { marginChanged += value; }
			remove { marginChanged -= value; }
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public static void BuildMetadata(MetadataBuilder<ConfigureReportPageSettingsPage> builder) {
			builder.Property(p => p.PaperWidth)
				.MatchesInstanceRule((val, page) => val > 0, () => "width=0");
			builder.Property(p => p.PaperHeight)
				.MatchesInstanceRule((val, page) => val > 0, () => "height=0");
		}
		/// <summary>
		/// Width and height are re-notified before the presenter hears of the new kind, so bindings
		/// re-read both dimensions and their errors.
		/// </summary>
		protected void OnPaperKindChanged() {
			IsPageSizeItemEnabled = PaperKind == PaperKind.Custom;
			RaisePropertiesChanged(() => PaperWidth, () => PaperHeight);
			paperKindChanged.Raise(this);
		}
		protected void OnUnitChanged() {
			unitChanged.Raise(this);
		}
		protected void OnOrientationChanged() {
			orientationChanged.Raise(this);
		}
		/// <summary>
		/// The four margin handlers share one event and tell the sides apart through MarginSide.
		/// Width and height are re-notified after the handlers have run, so their validation
		/// reflects whatever the handlers changed.
		/// </summary>
		protected void OnBottomMarginChanged() {
			marginChanged?.Invoke(this, new MarginChangedEventArgs(MarginSide.Bottom));
			RaisePropertiesChanged(() => PaperWidth, () => PaperHeight);
		}
		protected void OnTopMarginChanged() {
			marginChanged?.Invoke(this, new MarginChangedEventArgs(MarginSide.Top));
			RaisePropertiesChanged(() => PaperWidth, () => PaperHeight);
		}
		protected void OnRightMarginChanged() {
			marginChanged?.Invoke(this, new MarginChangedEventArgs(MarginSide.Right));
			RaisePropertiesChanged(() => PaperWidth, () => PaperHeight);
		}
		protected void OnLeftMarginChanged() {
			marginChanged?.Invoke(this, new MarginChangedEventArgs(MarginSide.Left));
			RaisePropertiesChanged(() => PaperWidth, () => PaperHeight);
		}
		/// <summary>
		/// PaperWidth and PaperHeight both route here, so the event does not say which dimension
		/// changed.
		/// </summary>
		protected void OnPaperSizeChanged() {
			paperSizeChanged?.Invoke(this, EventArgs.Empty);
			RaisePropertiesChanged(() => PaperWidth, () => PaperHeight);
		}
		void IConfigureReportPageSettingsPageView.SetDisplayFormat(string mask, string formatString) {
			Mask = mask;
			DisplayFormat = formatString;
		}
		/// <summary>
		/// Stores the lists the presenter supplies for the paper-size and unit pickers.
		/// </summary>
		void IConfigureReportPageSettingsPageView.Initialize(IEnumerable<PaperSize> paperSizes, IEnumerable<GraphicsUnitInfo> units) {
			PaperSizes = paperSizes;
			Units = units;
		}
		void IConfigureReportPageSettingsPageView.RefreshViewer() { }
	}
}
