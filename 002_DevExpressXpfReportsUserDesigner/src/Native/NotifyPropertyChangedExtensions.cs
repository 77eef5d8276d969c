/*
 * Subscribes a callback to change notifications for one property named by an expression. It
 * returns a handle whose Dispose removes exactly that handler.
 */
using ExpressionHelper = DevExpress.Mvvm.Native.ExpressionHelper;
using System;
using System.Linq.Expressions;
using DevExpress.Internal;
using DevExpress.Mvvm.Native;
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class NotifyPropertyChangedExtensions {
		public static IDisposable SubscribePropertyChanged<T, TProperty>(this T notifyPropertyChanged, Expression<Func<T, TProperty>> propertyExpression, Action callback) where T : INotifyPropertyChanged {
			string propertyName = ExpressionHelper.GetPropertyName(propertyExpression);
			// Names are compared exactly, so a notification with a null or empty name, which is
			// commonly used for "all properties", does not run the callback.
			PropertyChangedEventHandler handler = (sender, e) => {
				if(e.PropertyName == propertyName)
					callback();
			};
			notifyPropertyChanged.PropertyChanged += handler;
			// Each subscription has its own handler, so disposing one handle leaves other
			// subscriptions to the same object in place.
			return new DelegateDisposable(() => notifyPropertyChanged.PropertyChanged -= handler);
		}
	}
}
