/*
 * Holds one string constant whose value equals its own name, WizardContextKey.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class ReportExtensionKeys {
        public const string WizardContextKey = "WizardContextKey";
    }
}
