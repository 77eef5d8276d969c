/*
 * Stands between callers and an XRChart's Diagram so the diagram can be hidden (frozen) or
 * replaced by a placeholder. In fake mode, every read returns a new FakeDiagram and writes are
 * ignored. Otherwise, reads return null while frozen.
 */
using System;
using System.Drawing;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using Diagram = DevExpress.XtraCharts.Diagram;
	class ChartDiagramFreezer {
		readonly XRChart chart;
		bool isFreezed;
		public ChartDiagramFreezer(XRChart chart) {
			this.chart = chart;
		}
		public bool UseFakeDiagram { get; set; }
		public Diagram Diagram {
			get {
				if(!UseFakeDiagram)
					return isFreezed ? null : chart.Diagram;
				else
					return new FakeDiagram();
			}
			// Assigning null freezes. Assigning a diagram while frozen unfreezes and sets it
			// within BeginInit/EndInit. Assigning a diagram while not frozen does nothing.
			set {
				if(UseFakeDiagram)
					return;
				if(value == null) {
					Freeze();
					return;
				}
				if(!isFreezed)
					return;
				Unfreeze();
				chart.BeginInit();
				chart.Diagram = value;
				chart.EndInit();
			}
		}
		/// <summary>
		/// Freeze and Unfreeze throw when called twice in a row, so they must alternate; assigning
		/// null to Diagram twice therefore also throws.
		/// </summary>
		public void Freeze() {
			if(isFreezed)
				throw new InvalidOperationException("Freeze");
			isFreezed = true;
		}
		public void Unfreeze() {
			if(!isFreezed)
				throw new InvalidOperationException("Unfreeze");
			isFreezed = false;
		}
		/// <summary>
		/// Placeholder returned in fake mode; calling any of its overridden members throws
		/// NotSupportedException.
		/// </summary>
		class FakeDiagram : Diagram {
			protected override bool Contains(object obj) {
				throw new NotSupportedException();
			}
			protected override INativeGraphics CreateNativeGraphics(Graphics gr, IntPtr hDC, Rectangle bounds, Rectangle windowsBounds) {
				throw new NotSupportedException();
			}
			protected override ChartElement CreateObjectForClone() {
				throw new NotSupportedException();
			}
		}
	}
}
