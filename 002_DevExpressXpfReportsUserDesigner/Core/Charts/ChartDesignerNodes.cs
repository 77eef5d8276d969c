// The chart designer's own small types that its structure tree, points editor and drop targets use.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    // Which data a structure-tree node offers in the data pane: none, the chart's or a series' data source, or points.
    enum ChartElementNodeData { None, DataSource, Points }

    // A collection node of the chart structure tree; it hands out the collection the editor edits.
    interface IChartCollectionNode {
        object GetEditableCollection();
    }

    // Reads and writes one value of a series point by index, in the point's own value type.
    interface IPointValuesAccessor {
        object this[int index] { get; set; }
    }

    // A drop target that binds the dropped field to its chart element.
    public interface IBindingDataDroppable {
        void DoDropAction(BindingData bindingData);
    }

    // Shows an element while a node offers the given kind of data.
    public class NodeDataTypeVisibilityConverter : IValueConverter {
        internal ChartElementNodeData Data { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value is ChartElementNodeData && (ChartElementNodeData)value == Data ? Visibility.Visible : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    // Which palette repository of a chart an editor shows: the chart's own (MainChart, also Default) or its indicators'.
    public enum ChartRepository { MainChart, Indicators, Default = MainChart }
}

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    // Which tool tip a chart on the design surface shows: none, the hint for moving an annotation, or the one for a 3D diagram.
    public enum ChartToolTip { None, Annotation, Diagram3D }
}

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner {
    // The tabs of the chart designer's right pane: the element's options, all its properties, or its data binding.
    public enum ChartDesignerTab { Options, Properties, Data }
}
