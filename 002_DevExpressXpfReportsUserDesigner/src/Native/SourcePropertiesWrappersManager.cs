/*
 * Caches one wrapper per source object, keyed by a TargetWeakReference built around the source.
 * The factory runs on the first request and the cached wrapper is returned after that.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public sealed class SourcePropertiesWrappersManager<T, TWrap> where T : class where TWrap : class {
		readonly Dictionary<TargetWeakReference, TWrap> wrappers = new Dictionary<TargetWeakReference, TWrap>();
		public TWrap Wrap(T obj, Func<T, TWrap> wrapFunc) {
			if(obj == null)
				return null;
			TWrap result;
			TargetWeakReference targetWeakReference = new TargetWeakReference(obj);
			if(wrappers.TryGetValue(targetWeakReference, out result)) {
				// A cached null is dropped and the factory runs again.
				if(result != null)
					return result;
				wrappers.Remove(targetWeakReference);
			}
			result = wrapFunc(obj);
			wrappers.Add(targetWeakReference, result);
			return result;
		}
	}
}
