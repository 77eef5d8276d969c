// The designer control and its documents, which 015's PCReportDesigner places and 002's commands, views and
// events use, but the copy lacks; written from those callers. A document opens, saves and closes through
// the designer's IReportStorage and IReportSerializer.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.XtraReports.UI;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/reports/userdesigner", "DevExpress.Xpf.Reports.UserDesigner")]
[assembly: XmlnsPrefix("http://schemas.devexpress.com/winfx/2008/xaml/reports/userdesigner", "dxrud")]

namespace DevExpress.Xpf.Reports.UserDesigner {
    public partial class ReportDesigner : Control, Native.INativeReportDesignerUI {
        public static readonly DependencyProperty ReportStorageProperty = DependencyProperty.Register("ReportStorage", typeof(IReportStorage), typeof(ReportDesigner));
        /// <summary>
        /// One DefaultReportSerializer instance is the default value of this property for every
        /// designer that sets no serializer of its own.
        /// </summary>
        public static readonly DependencyProperty ReportSerializerProperty = DependencyProperty.Register("ReportSerializer", typeof(IReportSerializer), typeof(ReportDesigner), new PropertyMetadata(new DefaultReportSerializer()));
        public static readonly DependencyProperty ActiveDocumentProperty = DependencyProperty.Register("ActiveDocument", typeof(ReportDesignerDocument), typeof(ReportDesigner),
            new PropertyMetadata(null, (d, e) => {
                // The elements under the designer (ribbon galleries, panes) read the active document through the inherited Document value.
                SetDocument(d, (ReportDesignerDocument)e.NewValue);
                ((ReportDesigner)d).ActiveDocumentChanged?.Invoke(d, e);
            }));
        readonly ObservableCollection<ReportDesignerDocument> documents = new ObservableCollection<ReportDesignerDocument>();

        /// <summary>
        /// Marks the designer as its own inherited Designer value, so elements under it find it
        /// through GetDesigner. The store gets lambdas, not values, so it reads ReportStorage and
        /// ReportSerializer as they stand at each call. Closing a document calls Remove through the
        /// store's Closed delegate, and a changed document asks AskToSave before it closes.
        /// </summary>
        public ReportDesigner() {
            SetDesigner(this, this);
            DocumentStore = new ReportDesignerDocumentStore(this, () => ReportStorage, () => ReportSerializer) { Closed = Remove, ConfirmSave = AskToSave };
        }
        public IReportStorage ReportStorage {
            get { return (IReportStorage)GetValue(ReportStorageProperty); }
            set { SetValue(ReportStorageProperty, value); }
        }
        public IReportSerializer ReportSerializer {
            get { return (IReportSerializer)GetValue(ReportSerializerProperty); }
            set { SetValue(ReportSerializerProperty, value); }
        }
        public ReportDesignerDocument ActiveDocument {
            get { return (ReportDesignerDocument)GetValue(ActiveDocumentProperty); }
            set { SetValue(ActiveDocumentProperty, value); }
        }
        // Services the designer's wizards and editors look up (wizard customization, connection storage, ...).
        public ObservableCollection<DevExpress.Xpf.DataAccess.DataSourceWizard.EntryBase> ServicesRegistry { get; } = new ObservableCollection<DevExpress.Xpf.DataAccess.DataSourceWizard.EntryBase>();
        /// <summary>
        /// A new read-only wrapper is made on each get, but it views the same list, so later adds
        /// and removes show through it.
        /// </summary>
        public ReadOnlyObservableCollection<ReportDesignerDocument> Documents { get { return new ReadOnlyObservableCollection<ReportDesignerDocument>(documents); } }
        public event DependencyPropertyChangedEventHandler ActiveDocumentChanged;
        internal ReportDesignerDocumentStore DocumentStore { get; private set; }

        /// <summary>
        /// Returns null, and activates nothing, when the storage refuses to create a new report.
        /// </summary>
        public ReportDesignerDocument NewDocument() { return Activate(DocumentStore.New()); }
        // Asks the storage which report to open (its open dialog).
        public ReportDesignerDocument OpenDocument() { return OpenDocument((string)null); }
        /// <summary>
        /// A null report throws ArgumentNullException from the store. The document gets no
        /// ReportID, so its first Save works as a save-as.
        /// </summary>
        public ReportDesignerDocument OpenDocument(XtraReport report) { return Activate(DocumentStore.Open(report)); }
        /// <summary>
        /// A null reportID makes the storage show its open dialog. The result is null when there is
        /// no storage, the storage cannot open, or the user cancels.
        /// </summary>
        public ReportDesignerDocument OpenDocument(string reportID) { return Activate(DocumentStore.Open(reportID)); }
        /// <summary>
        /// A null document passes straight through, so a refused or cancelled open leaves the
        /// document list and the active document unchanged.
        /// </summary>
        ReportDesignerDocument Activate(ReportDesignerDocument document) {
            if(document == null)
                return null;
            // The surface is made once per document. The diagram gets its own Designer value
            // because diagram items that are not in the visual tree find the designer through
            // their diagram.
            if(document.Diagram == null) {
                document.Diagram = document.CreateDiagram();
                SetDesigner(document.Diagram, this);
            }
            documents.Add(document);
            ActiveDocument = document;
            return document;
        }
        /// <summary>
        /// Yes maps to true (save), No to false (close without saving), and Cancel or any other
        /// answer to null (keep the document open). Yes is the default button.
        /// </summary>
        static bool? AskToSave(ReportDesignerDocument document) {
            var answer = new DevExpress.Xpf.Core.DXMessageBoxService().Show(string.Format("Save changes to '{0}'?", document.Title), "Report Designer",
                DevExpress.Mvvm.MessageButton.YesNoCancel, DevExpress.Mvvm.MessageIcon.Question, DevExpress.Mvvm.MessageResult.Yes);
            return answer == DevExpress.Mvvm.MessageResult.Yes ? true : answer == DevExpress.Mvvm.MessageResult.No ? (bool?)false : null;
        }
        void Remove(ReportDesignerDocument document) {
            // The index is taken before removal, so the next document slides into that place and
            // becomes active. For example, with A, B and C open, closing A at index 0 activates B.
            // Closing C at index 2 leaves two documents, and Min(2, 1) = 1 activates B.
            var index = documents.IndexOf(document);
            documents.Remove(document);
            if(ActiveDocument == document)
                ActiveDocument = documents.Count == 0 ? null : documents[Math.Min(index, documents.Count - 1)];
        }
    }
}
