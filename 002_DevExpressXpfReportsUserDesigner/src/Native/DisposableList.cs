/*
 * Disposes a fixed array of objects together, in the order they were given. A null array is
 * rejected up front. A null element, or an element whose Dispose throws, stops the loop and leaves
 * the remaining elements undisposed.
 */
using System;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	sealed class DisposableList : IDisposable {
		readonly IDisposable[] disposables;
		public DisposableList(params IDisposable[] disposables) {
			Guard.ArgumentNotNull(disposables, "disposables");
			this.disposables = disposables;
		}
		public void Dispose() {
			foreach(var disposable in disposables) {
				disposable.Dispose();
			}
		}
	}
}
