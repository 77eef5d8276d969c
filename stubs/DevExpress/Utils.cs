// Stand-in for DevExpress Utils (argument guards, tracing, the wizard's IoC container), written from the
// calls in 002 and 015.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace DevExpress.Utils {
    public static class Guard {
        public static void ArgumentNotNull(object value, string name) {
            if(value == null)
                throw new ArgumentNullException(name);
        }
        public static T ArgumentMatchType<T>(object value, string name) {
            if(!(value is T))
                throw new ArgumentException(string.Format("The value is no {0}.", typeof(T).Name), name);
            return (T)value;
        }
        public static void ArgumentMatch<T>(T value, string name, Func<T, bool> predicate) {
            if(!predicate(value))
                throw new ArgumentException("The value does not match.", name);
        }
        public static void ArgumentIsNotNullOrEmpty(string value, string name) {
            if(string.IsNullOrEmpty(value))
                throw new ArgumentException("The string is null or empty.", name);
        }
    }
    public enum DefaultBoolean { True, False, Default }
    public static class Tracer {
        static readonly Dictionary<string, TraceSource> sources = new Dictionary<string, TraceSource>();
        public static TraceSource GetSource(string name) {
            lock(sources) {
                TraceSource source;
                if(!sources.TryGetValue(name, out source))
                    sources[name] = source = new TraceSource(name, SourceLevels.Error);
                return source;
            }
        }
    }
    public class ExceptionListener : TraceListener {
        readonly List<Exception> exceptions = new List<Exception>();
        public override void Write(string message) { }
        public override void WriteLine(string message) { }
        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data) {
            var e = data as Exception;
            if(e != null && eventType <= TraceEventType.Error)
                exceptions.Add(e);
        }
        public static Exception[] DoAndCollectExceptions(Action action, TraceSource source) {
            var listener = new ExceptionListener();
            source.Listeners.Add(listener);
            try {
                action();
            } finally {
                source.Listeners.Remove(listener);
            }
            return listener.exceptions.ToArray();
        }
    }
}

namespace DevExpress.Utils.IoC {
    public class IntegrityContainer {
        readonly Dictionary<Type, Func<object>> registrations = new Dictionary<Type, Func<object>>();
        public void RegisterInstance<T>(T instance) { registrations[typeof(T)] = () => instance; }
        // The implementation is made through its widest constructor, each argument resolved from the registrations.
        public void RegisterType<TService, TImpl>() where TImpl : TService {
            registrations[typeof(TService)] = () => {
                var ctor = typeof(TImpl).GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
                return ctor.Invoke(ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            };
        }
        object Resolve(Type type) {
            Func<object> f;
            if(!registrations.TryGetValue(type, out f))
                throw new InvalidOperationException(string.Format("{0} is not registered.", type));
            return f();
        }
        public T Resolve<T>() {
            Func<object> f;
            if(!registrations.TryGetValue(typeof(T), out f))
                throw new InvalidOperationException(string.Format("{0} is not registered.", typeof(T)));
            return (T)f();
        }
        public bool IsRegistered<T>() { return registrations.ContainsKey(typeof(T)); }
    }
}

namespace DevExpress.Utils.Internal {
    public static class FontSizeManager {
        // The font sizes the font size lists offer, in points.
        public static int[] GetPredefinedFontSizes() { return new[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 }; }
    }
}

