/*
 * Edits a string sequence as one multi-line text. A change to EditValue rewrites AllText as the
 * items joined by Environment.NewLine, and SaveCommand splits AllText back on Environment.NewLine
 * into EditValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class StringCollectionEditor : Control {
        readonly ICommand saveCommand;
        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty AllTextProperty;
        static StringCollectionEditor() {
            DependencyPropertyRegistrator<StringCollectionEditor>.New()
                .Register(d => d.EditValue, out EditValueProperty, null, d => d.OnEditValueChanged(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .Register(d => d.AllText, out AllTextProperty)
                .OverrideDefaultStyleKey();
        }
        public StringCollectionEditor() {
            saveCommand = DelegateCommandFactory.Create(Save);
        }
        public ICommand SaveCommand {
            get { return saveCommand; }
        }
        void OnEditValueChanged() {
            // SetCurrentValue keeps any binding on AllText; a null EditValue gives a null AllText
            // through With. Items a and b become a, a new line, and b.
            this.SetCurrentValue(StringCollectionEditor.AllTextProperty, EditValue.With(x => string.Join(Environment.NewLine, x)));
        }
        void Save() {
            // StringSplitOptions.None keeps empty lines, so a line break, an empty line and
            // another break between a and b yield three items: a, empty, b. Setting EditValue runs
            // OnEditValueChanged, which joins the items into AllText again.
            this.SetCurrentValue(StringCollectionEditor.EditValueProperty, AllText.With(x => x.Split(Environment.NewLine.YieldToArray(), StringSplitOptions.None)));
        }
        public IEnumerable<string> EditValue {
            get { return (IEnumerable<string>)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
        public string AllText {
            get { return (string)GetValue(AllTextProperty); }
            set { SetValue(AllTextProperty, value); }
        }
    }


}
