/*
 * Appends a wrapped copy of each descriptor that canWrap accepts after the full original list, so
 * the originals remain. For example, three descriptors with one accepted yield four. Evaluation is
 * lazy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class EditablePropertyHelper {
		public static IEnumerable<PropertyDescriptor> WrapProperties(this IEnumerable<PropertyDescriptor> descriptors, Predicate<PropertyDescriptor> canWrap,
		Func<PropertyDescriptor, PropertyDescriptor> wrap) {
			return descriptors.Concat(descriptors.Where(x => canWrap(x)).Select(x => wrap(x)));
		}
	}
}
