/*
 * Holds a control type and its glyph for display; both are set only by the constructor and cannot
 * be changed afterwards.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.PropertyGrid {
    using System;
    using DevExpress.Utils;
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)] 
    public class ControlTypeData : ImmutableObject {
        public Type Type { get; private set; }
        public object Glyph { get; private set; }
        public ControlTypeData(Type type, object glyph) {
            this.Type = type; 
            this.Glyph = glyph;
        }
    }
}
