/*
 * Keeps a report menu on the attached element in step with a ReportManagerService. Setting Service
 * moves the ReportsChanged subscription from the old service to the new one. Attaching, changing
 * the service, changing ImageType and any reports change all lead into Update. Update builds a
 * fresh tree of ReportCommand objects from the service's view model and passes it to the derived
 * class's UpdateTarget, which renders it. The tree holds one entry per report with its child
 * actions, then an optional separator and print preview entry, and finally a new report entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    /// <summary>
    /// Provides the <see cref="ReportManagerBehavior" />-related functionality.
    /// </summary>
    /// <typeparam name="T">The type to which a <see cref="ReportManagerBehavior" /> can be attached.</typeparam>
    public abstract class ReportManagerBehaviorBase<T> : Behavior<T> where T: DependencyObject {

        /// <summary>
        /// Identifies the <see cref="Service" /> dependency property.
        /// </summary>
        [IgnoreDependencyPropertiesConsistencyChecker]
        public static readonly DependencyProperty ServiceProperty = DependencyProperty.Register("Service", typeof(ReportManagerService), typeof(ReportManagerBehaviorBase<T>),
            new PropertyMetadata(null, (d, e) => ((ReportManagerBehaviorBase<T>)d).OnServiceChanged((ReportManagerService)e.OldValue, (ReportManagerService)e.NewValue)));
        [IgnoreDependencyPropertiesConsistencyChecker]
        public static readonly DependencyProperty ImageTypeProperty = DependencyProperty.Register("ImageType", typeof(DevExpress.Utils.Design.ImageType), typeof(ReportManagerBehaviorBase<T>),
            new PropertyMetadata(DevExpress.Utils.Design.ImageType.Colored, (d, e) => ((ReportManagerBehaviorBase<T>)d).Update()));

        /// <summary>
        /// Receives null when no service is set and the full command list otherwise;
        /// implementations replace the target's menu on each call.
        /// </summary>
        abstract protected void UpdateTarget(IEnumerable<ReportCommand> commands);

        public ReportManagerService Service { get { return (ReportManagerService)GetValue(ServiceProperty); } set { SetValue(ServiceProperty, value); } }


        public DevExpress.Utils.Design.ImageType ImageType {
            get { return (DevExpress.Utils.Design.ImageType)GetValue(ImageTypeProperty); }
            set { SetValue(ImageTypeProperty, value); }
        }
        protected override void OnAttached() {
            base.OnAttached();
            // Builds the menu once on attach, because Update ignored any Service set before the
            // behavior was attached.
            Update();
        }
        protected override void OnDetaching() {
            // Unsubscribes so the service's event no longer keeps this behavior alive or drives
            // updates on a detached target.
            if(Service != null)
                Service.ReportsChanged -= OnReportsChanged;
            base.OnDetaching();
        }
        void OnServiceChanged(ReportManagerService oldValue, ReportManagerService value) {
            // Moving the subscription keeps exactly one service feeding this behavior; without the
            // removal, an old service would still trigger rebuilds.
            if(oldValue != null)
                oldValue.ReportsChanged -= OnReportsChanged;
            if(value != null)
                value.ReportsChanged += OnReportsChanged;
            Update();
        }
        void OnReportsChanged(object sender, EventArgs e) {
			Update();
		}
        void Update() {
            // Property changes can arrive before attachment; they are ignored here, and OnAttached
            // performs the first build.
            if(!IsAttached)
                return;
			IEnumerable<ReportCommand> commands = Service != null ? CreateCommands(Service.ViewModel) : null;
            UpdateTarget(commands);
		}
        IEnumerable<ReportCommand> CreateCommands(ReportManagerServiceViewModel viewModel) {
            List<ReportCommand> commands = new List<ReportCommand>();
            foreach(var report in viewModel.Reports) {
                // Each report becomes a parent entry titled with its name. Report keeps the view
                // model so flat renderers can still reach its ShowCommand.
                ReportCommand command = new ReportCommand() { Content = report.Info.Name, Report = report };
                // Print runs the report's PreviewCommand and Edit runs its ShowCommand; the glyphs
                // come in small and large sizes in the current ImageType.
                command.Commands.Add(new ReportCommand() { Content = PrintingLocalizer.GetString(Xpf.Printing.PrintingStringId.ReportManagerPrintCommand), 
                    Glyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Print", DevExpress.Utils.Design.ImageSize.Small, ImageType), LargeGlyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Print", DevExpress.Utils.Design.ImageSize.Large, ImageType), 
                    Command = report.PreviewCommand });
                command.Commands.Add(new ReportCommand() { Content = PrintingLocalizer.GetString(Xpf.Printing.PrintingStringId.ReportManagerEditCommand),
                    Glyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Edit", DevExpress.Utils.Design.ImageSize.Small, ImageType), LargeGlyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Edit", DevExpress.Utils.Design.ImageSize.Large, ImageType),
                    Command = report.ShowCommand });
                // Read-only reports get only print and edit, so each report has either two or four
                // child commands.
                if(!report.Info.IsReadOnly) {
                    command.Commands.Add(new ReportCommand() { Content = PrintingLocalizer.GetString(Xpf.Printing.PrintingStringId.ReportManagerRenameCommand), 
                        Glyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("EditDataSource", DevExpress.Utils.Design.ImageSize.Small, ImageType), LargeGlyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("EditDataSource", DevExpress.Utils.Design.ImageSize.Large, ImageType),  
                        Command = report.RenameCommand });
                    command.Commands.Add(new ReportCommand() { Content = PrintingLocalizer.GetString(Xpf.Printing.PrintingStringId.ReportManagerDeleteCommand), 
                        Glyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Delete", DevExpress.Utils.Design.ImageSize.Small, ImageType), LargeGlyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Delete", DevExpress.Utils.Design.ImageSize.Large, ImageType),  
                        Command = report.DeleteCommand });
                };
                commands.Add(command);
            }
            // The separator appears only after at least one report, so an empty list starts
            // straight with the preview or new report entry.
            if(viewModel.Reports.Any())
                commands.Add(new ReportCommand() { IsSeparator = true });
            if(viewModel.IsPrintPreviewAvailable) {
                commands.Add(new ReportCommand() { Content = PrintingLocalizer.GetString(Xpf.Printing.PrintingStringId.ReportManagerShowPrintPreviewCommand), 
                    Glyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Preview", DevExpress.Utils.Design.ImageSize.Small, ImageType), LargeGlyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Preview", DevExpress.Utils.Design.ImageSize.Large, ImageType), 
                    Command = viewModel.ShowReportPreviewCommand });
            }
            // The new report entry is always present and always last, so a set service never
            // yields an empty list.
            commands.Add(new ReportCommand() { Content = PrintingLocalizer.GetString(Xpf.Printing.PrintingStringId.ReportManagerNewReportCommand), 
                Glyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("New", DevExpress.Utils.Design.ImageSize.Small, ImageType), LargeGlyph = DevExpress.Xpf.Core.DXImageHelper.GetImageSource("New", DevExpress.Utils.Design.ImageSize.Large, ImageType), 
                Command = viewModel.ShowReportWizardCommand });
            return commands;
        }
        protected class ReportCommand {
            public bool IsSeparator { get; set; }
            public object Content { get; set; }
            public System.Windows.Media.ImageSource Glyph { get; set; }
            public System.Windows.Media.ImageSource LargeGlyph { get; set; }
            public System.Windows.Input.ICommand Command { get; set; }
            /// <summary>
            /// Holds the child commands. The setter is private and the constructor creates the
            /// collection, so callers adding items never find it null.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<ReportCommand> Commands { get; private set; }
            public ReportInfoViewModel Report { get; set; }

            public ReportCommand() {
                Commands = new System.Collections.ObjectModel.ObservableCollection<ReportCommand>();
            }
        }
    }
}
