/*
 * Decides whether a report stream may load, based on the configured restriction level and on
 * whether the stream holds executable content. Disabled skips detection entirely. Strict refuses
 * such reports. Relaxed asks the user with a Yes/No warning and continues only on Yes.
 * CanLoadReport signals a refusal with a message box and false. LoadReport applies the same rules
 * but throws ReportLoadingException instead. Each call runs detection again and, under Relaxed,
 * prompts again.
 */
using DevExpress.XtraReports.Localization;
using System.IO;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.Configuration;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Security;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	internal class ReportLoadingController : IReportLoadingController {
		readonly IReportDesignerUI designer;
		public ReportLoadingController(IReportDesignerUI designer) {
			Guard.ArgumentNotNull(designer, "designer");
			this.designer = designer;
		}
		public bool CanLoadReport(Stream stream, string reportSource) {
			RestrictionLevel level = Settings.Default.UserDesignerOptions.ReportLoadingRestrictionLevel;
			if(level == RestrictionLevel.Disabled) return true;
			bool hasExecutableContent = HasExecutableContent(stream, reportSource);
			if(hasExecutableContent && level == RestrictionLevel.Strict) {
				designer.DoWithMessageBoxService(service =>
					service.ShowMessage(XtraReports.Localization.ReportStringId.LoadReport_ExecutableContentCannotBeLoaded.GetString(), XtraReports.Localization.ReportStringId.MsgCap_Warning.GetString(), MessageButton.OK, MessageIcon.Error)
				);
				return false;
			}
			if(hasExecutableContent && level == RestrictionLevel.Relaxed && ShowMaliciousCodeWarning() != MessageResult.Yes)
				return false;
			return true;
		}
		public XtraReport LoadReport(Stream stream, string reportSource) {
			RestrictionLevel level = Settings.Default.UserDesignerOptions.ReportLoadingRestrictionLevel;
			if(level == RestrictionLevel.Disabled || !HasExecutableContent(stream, reportSource))
				return designer.ReportSerializer.Load(stream);
			if(level == RestrictionLevel.Strict)
				throw new ReportLoadingException(XtraReports.Localization.ReportStringId.LoadReport_ExecutableContentCannotBeLoaded.GetString(), reportSource);
			// Declining the prompt throws with ShowError off, while the Strict refusal above keeps
			// the exception's default ShowError.
			if(ShowMaliciousCodeWarning() != MessageResult.Yes)
				throw new ReportLoadingException(XtraReports.Localization.ReportStringId.LoadReport_ExecutableContentCannotBeLoaded.GetString(), reportSource) { ShowError = false };
			return designer.ReportSerializer.Load(stream);
		}
		static CodeExecutionSource GetCodeExecutionSource(Stream stream, string reportSource) {
			return new CodeExecutionDetector().GetExecutionSource(stream, reportSource);
		}
		/// <summary>
		/// Any exception during detection counts as executable content, so a stream that cannot be
		/// analysed goes through the restriction rules instead of loading freely.
		/// </summary>
		static bool HasExecutableContent(Stream stream, string reportSource) {
			try {
				return GetCodeExecutionSource(stream, reportSource) != CodeExecutionSource.None;
			}
			catch {
				return true;
			}
		}
		MessageResult ShowMaliciousCodeWarning() {
			// No is the starting value, so if the service callback never runs, the report is
			// treated as declined.
			MessageResult result = MessageResult.No;
			if(designer != null) {
				designer.DoWithMessageBoxService(service => {
					result = service.ShowMessage(XtraReports.Localization.ReportStringId.UD_MaliciousCodeWarning.GetString(), XtraReports.Localization.ReportStringId.MsgCap_Warning.GetString(), MessageButton.YesNo, MessageIcon.Warning);
				});
			} else
				result = new DXMessageBoxService().ShowMessage(XtraReports.Localization.ReportStringId.UD_MaliciousCodeWarning.GetString(), XtraReports.Localization.ReportStringId.MsgCap_Warning.GetString(), MessageButton.YesNo, MessageIcon.Warning);
			return result;
		}
	}
}
