// Stand-in for DevExpress (Utils and XtraReports.UI types that first stood in the diagram stand-in), written from 002's calls.
namespace DevExpress.Utils {
    public struct PointFloat {
        public PointFloat(float x, float y) : this() { X = x; Y = y; }
        public PointFloat(System.Drawing.PointF point) : this(point.X, point.Y) { }
        public float X { get; set; }
        public float Y { get; set; }
        public System.Drawing.PointF ToPointF() { return new System.Drawing.PointF(X, Y); }
    }
}
namespace DevExpress.XtraReports.UI {
    /// <summary>What report controls snap to while they are moved on the surface (moved here from Diagram.Core, where 002 does not look for it).</summary>
    [System.Flags]
    public enum SnappingMode { None = 0, SnapToGrid = 1, SnapLines = 2 }
}
namespace DevExpress.Internal {
    /// <summary>The proxy descriptor's factory as src/Editors/DataFilterCollectionUITypeEditor.cs reaches it (it imports no ProxyPropertyDescriptor namespace;
    /// no file imports both this and DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor).</summary>
    public static class ProxyPropertyDescriptor {
        public static System.ComponentModel.PropertyDescriptor Create<T>(System.ComponentModel.PropertyDescriptor property, System.Func<T, object> getSource) {
            return DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor.ProxyPropertyDescriptor.Create(property, getSource);
        }
    }
}
