/*
 * Holds a value that is computed on first read and can be recomputed on request; before each
 * recomputation, the context derived from the previous value is handed to a cleanup callback.
 */
using System;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.BandModel {
	static class ResettableLazy {
		public static ResettableLazy<T, V> New<T, V>(Func<T> getValue, Func<T, V> getResetContext, Action<V> onReset) {
			return new ResettableLazy<T, V>(getValue, getResetContext, onReset);
		}
	}
	class ResettableLazy<T, V> {
		readonly Func<T> getValue;
		readonly Func<T, V> getResetContext;
		Action<V> onReset;
		bool initialized;
		T value;
		V resetContext;
		public ResettableLazy(Func<T> getValue, Func<T, V> getResetContext, Action<V> onReset) {
			Guard.ArgumentNotNull(getValue, "getValue");
			Guard.ArgumentNotNull(getResetContext, "getResetContext");
			Guard.ArgumentNotNull(onReset, "onReset");
			this.getValue = getValue;
			this.getResetContext = getResetContext;
			this.onReset = onReset;
		}
		public T Value {
			get {
				// The flag is set before the factory runs, so a read during getValue, or after it
				// threw, returns default(T) instead of calling it again.
				if (!initialized) {
					initialized = true;
					InitializeValue();
				}
				return value;
			}
		}
		public void Reset() {
			onReset(resetContext);
			InitializeValue();
		}
		void InitializeValue() {
			value = getValue();
			resetContext = getResetContext(value);
		}
	}
}
