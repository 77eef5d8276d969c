using DevExpress.Mvvm;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    /// <summary>
    /// The document selector that a ribbon carries (ReportDesigner.DocumentSelector): it knows the
    /// ribbon it is set on and whether the script editor of the document is shown.
    /// </summary>
    public abstract class ReportDesignerDocumentSelectorBase<TRibbon> : BindableBase where TRibbon : class {
        public TRibbon Ribbon {
            get { return GetProperty(() => Ribbon); }
            set { SetProperty(() => Ribbon, value); }
        }
        public bool ScriptEditorIsShown {
            get { return GetProperty(() => ScriptEditorIsShown); }
            set { SetProperty(() => ScriptEditorIsShown, value); }
        }
    }
}
