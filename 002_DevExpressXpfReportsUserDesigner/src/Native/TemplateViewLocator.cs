/*
 * A name-to-DataTemplate dictionary that acts as a view locator. Resolving a view instantiates the
 * named template's content, and resolving view types throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TemplateViewLocator: Dictionary<string, DataTemplate>, IViewLocator {
		Type IViewLocator.ResolveViewType(string name) {
			throw new NotSupportedException();
		}
		object IViewLocator.ResolveView(string name) {
			// An unknown name yields null instead of throwing, and each call creates a new content
			// instance.
			return this.GetValueOrDefault(name).With((x) => x.LoadContent());
		}
		string IViewLocator.GetViewTypeName(Type type) {
			return type.Name;
		}
	}
}
