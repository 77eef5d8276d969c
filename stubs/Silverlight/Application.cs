// Stand-in for the Silverlight application model that WPF lacks: Deployment.Current (its Dispatcher),
// Application.Host (the plug-in's XAP Source and InitParams), Application.RootVisual, the
// Application.UnhandledException event with ApplicationUnhandledExceptionEventArgs, StartupEventArgs.InitParams
// and DesignerProperties.IsInDesignTool. Written as C# 14 extension members over WPF's own types.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace System.Windows
{
    /// <summary>The plug-in that hosts the application: where the XAP was loaded from, and the page's init parameters.</summary>
    public class SilverlightHost
    {
        public SilverlightHost()
        {
            Source = new Uri("http://127.0.0.1/ClientBin/WebSuiteClient.xap");
            InitParams = new Dictionary<string, string>();
        }

        public Uri Source { get; set; }

        public IDictionary<string, string> InitParams { get; private set; }
    }

    /// <summary>The running application's deployment; its Dispatcher is that of the thread that first used it (the UI thread).</summary>
    public class Deployment
    {
        private static readonly Deployment current = new Deployment();

        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

        public static Deployment Current
        {
            get { return current; }
        }

        public Dispatcher Dispatcher
        {
            get { return dispatcher; }
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public static class SilverlightApplicationExtensions
    {
        private sealed class State
        {
            public SilverlightHost Host = new SilverlightHost();
            public UIElement RootVisual;
            public EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
            public bool Hooked;
        }

        private static readonly ConditionalWeakTable<Application, State> states = new ConditionalWeakTable<Application, State>();

        private static State Of(Application application)
        {
            return states.GetValue(application, a => new State());
        }

        extension(Application application)
        {
            public SilverlightHost Host
            {
                get { return Of(application).Host; }
            }

            public UIElement RootVisual
            {
                get { return Of(application).RootVisual; }
                set { Of(application).RootVisual = value; }
            }

            /// <summary>Raised for exceptions that reach the dispatcher unhandled (WPF's DispatcherUnhandledException).</summary>
            public EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException
            {
                get { return Of(application).UnhandledException; }
                set
                {
                    var state = Of(application);
                    state.UnhandledException = value;
                    if (!state.Hooked)
                    {
                        state.Hooked = true;
                        application.DispatcherUnhandledException += (sender, e) =>
                        {
                            var args = new ApplicationUnhandledExceptionEventArgs(e.Exception, false);
                            state.UnhandledException?.Invoke(sender, args);
                            e.Handled = args.Handled;
                        };
                    }
                }
            }
        }

        extension(StartupEventArgs e)
        {
            /// <summary>The init parameters the host page gave the plug-in (Application.Current.Host.InitParams).</summary>
            public IDictionary<string, string> InitParams
            {
                get { return Application.Current?.Host.InitParams ?? new Dictionary<string, string>(); }
            }
        }

        extension(DesignerProperties)
        {
            public static bool IsInDesignTool
            {
                get { return false; }
            }
        }
    }
}
