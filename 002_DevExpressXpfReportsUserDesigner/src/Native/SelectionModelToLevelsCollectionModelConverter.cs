/*
 * Turns the current selection into the Levels tool model of a table of contents, for a converter
 * used directly as a markup extension. A selected table of contents, or any level inside one,
 * resolves to that table of contents. A tool multi-model is built over that single item's tool
 * properties, and its "Levels" entry is returned. Any other selection, or a value that is not an
 * IMultiModel, gives null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class SelectionModelToLevelsCollectionModelConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            IMultiModel multiModel = value as IMultiModel;
            XRTableOfContentsDiagramItem tocModel = null;
            // With yields null when the value is not an IMultiModel, which then returns null
            // below.
            var diagramItem = multiModel.With(x => x.GetUnderlyingItem());
            if(diagramItem == null)
                return null;
            // For a level item, its TableOfContents is used, so selecting a level still shows the
            // whole table's levels.
            tocModel = diagramItem is XRTableOfContentsDiagramItem ? (XRTableOfContentsDiagramItem)diagramItem : (diagramItem is XRTableOfContentsLevelDiagramItemBase ? ((XRTableOfContentsLevelDiagramItemBase)diagramItem).TableOfContents : null);
            if(tocModel == null)
                return null;
            SelectionToolsModel<IDiagramItem> tocItemTools = (SelectionToolsModel<IDiagramItem>)tocModel.GetDiagram().Controller.CreateMultiModel(typeof(SelectionToolsModel<>), typeof(SelectionToolsModel<>),
                false, new XRTableOfContentsDiagramItem[] { tocModel }, x => x.ToolProperties);
            return tocItemTools["Levels"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            // Returns itself, so the same instance serves as the extension and the converter.
            return this;
        }
    }    
}
