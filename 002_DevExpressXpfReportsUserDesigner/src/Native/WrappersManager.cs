/*
 * Keeps at most one live wrapper per wrapped object and holds each wrapper only through a
 * WeakReference. Wrap returns the cached wrapper while it is alive. Otherwise it removes the stale
 * entry, calls wrapFunc and caches the result. Null input gives null without calling wrapFunc.
 */
using System;
using System.Collections.Generic;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public sealed class WrappersManager<T, TWrap> where T : class where TWrap : class {
		readonly Dictionary<TargetWeakReference, WeakReference> wrappers = new Dictionary<TargetWeakReference, WeakReference>();
		public TWrap Wrap(T obj, Func<T, TWrap> wrapFunc) {
			if(obj == null) {
				return null;
			}
			WeakReference wrapperReference;
			var targetReference = new TargetWeakReference(obj);
			if(wrappers.TryGetValue(targetReference, out wrapperReference)) {
				var wrapper = (TWrap)wrapperReference.Target;
				if(wrapper != null) {
					return wrapper;
				}
				// A stale entry is removed only here, when the same object is wrapped again.
				wrappers.Remove(targetReference);
			}
			var result = wrapFunc(obj);
			wrappers.Add(targetReference, new WeakReference(result));
			return result;
		}
	}
}
