/*
 * Wraps a report designer tool for binding, keeping its DiagramTool and diagram from construction.
 * The icon is produced by a delegate on each read of Icon.
 */
using System;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Toolbox {
	public class ToolViewModel : BindableBase {
		readonly DiagramTool tool;
		readonly Func<ImageSource> getIcon;
		readonly XRDiagramControl diagram;
		/// <summary>
		/// A fixed icon is wrapped in a lambda that always returns it.
		/// </summary>
		public ToolViewModel(IXRTool tool, ImageSource icon) : this(tool, () => icon) { }
		public ToolViewModel(IXRTool tool, Func<ImageSource> getIcon) {
			Guard.ArgumentNotNull(tool, "tool");
			this.tool = tool.Tool;
			this.getIcon = getIcon;
			diagram = tool.Diagram;
		}
		public DiagramTool Tool {
			get { return tool; }
		}
		public ImageSource Icon {
			// Yields null when no icon delegate was given.
			get { return getIcon.With(x => x()); }
		}
		public XRDiagramControl Diagram { 
			get { return diagram; } 
		}
		/// <summary>
		/// Raising PropertyChanged makes bindings read Icon again, which calls the delegate anew.
		/// </summary>
		public void UpdateIcon() { 
			RaisePropertyChanged(() => Icon); 
		}
	}
}
