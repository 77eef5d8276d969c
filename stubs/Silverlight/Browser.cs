// Stand-in for System.Windows.Browser (Silverlight: HtmlPage, HtmlWindow, HtmlElement, HttpUtility and the
// [ScriptableType]/[ScriptableMember] attributes), the bridge between the plug-in and its host web page. There
// is no browser here: the page is a record of what the application asked of it (objects registered for
// script, scripts evaluated, windows opened), so a host or a test can read it.
using System.Collections.Generic;

namespace System.Windows.Browser
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class ScriptableTypeAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public sealed class ScriptableMemberAttribute : Attribute
    {
        public string ScriptAlias { get; set; }
    }

    public static class HtmlPage
    {
        private static readonly Dictionary<string, object> scriptableObjects = new Dictionary<string, object>();

        static HtmlPage()
        {
            Window = new HtmlWindow(null, null);
            Plugin = new HtmlElement();
        }

        public static HtmlWindow Window { get; private set; }

        public static HtmlElement Plugin { get; private set; }

        /// <summary>Objects the page script can reach, by name.</summary>
        public static IDictionary<string, object> ScriptableObjects
        {
            get { return scriptableObjects; }
        }

        public static void RegisterScriptableObject(string scriptKey, object instance)
        {
            if (scriptKey == null)
            {
                throw new ArgumentNullException(nameof(scriptKey));
            }
            if (instance == null)
            {
                throw new ArgumentNullException(nameof(instance));
            }
            scriptableObjects[scriptKey] = instance;
        }
    }

    public class HtmlWindow
    {
        private readonly List<string> evaluated = new List<string>();
        private readonly List<HtmlWindow> opened = new List<HtmlWindow>();

        public HtmlWindow(Uri location, string name)
        {
            Location = location;
            Name = name;
        }

        public Uri Location { get; private set; }

        public string Name { get; private set; }

        /// <summary>Scripts evaluated in this window, in order.</summary>
        public IList<string> Evaluated
        {
            get { return evaluated; }
        }

        /// <summary>Windows opened from this one by Navigate, in order.</summary>
        public IList<HtmlWindow> Opened
        {
            get { return opened; }
        }

        public object Eval(string code)
        {
            evaluated.Add(code);
            return null;
        }

        /// <summary>Script methods called on this window, in order.</summary>
        public IList<string> Invoked { get; } = new List<string>();

        public object Invoke(string name, params object[] args)
        {
            Invoked.Add(name);
            return null;
        }

        public HtmlWindow Navigate(Uri navigateToUri, string target, string targetFeatures)
        {
            var window = new HtmlWindow(navigateToUri, target);
            opened.Add(window);
            return window;
        }

        public HtmlWindow Navigate(Uri navigateToUri, string target)
        {
            return Navigate(navigateToUri, target, string.Empty);
        }

        public void Navigate(Uri navigateToUri)
        {
            Location = navigateToUri;
        }
    }

    public class HtmlElement
    {
        /// <summary>How many times the plug-in was given focus.</summary>
        public int FocusCount { get; private set; }

        public void Focus()
        {
            FocusCount++;
        }
    }

    public static class HttpUtility
    {
        public static string UrlEncode(string url)
        {
            return url == null ? null : Uri.EscapeDataString(url).Replace("%20", "+");
        }

        public static string UrlDecode(string url)
        {
            return url == null ? null : Uri.UnescapeDataString(url.Replace("+", " "));
        }

        public static string HtmlEncode(string html)
        {
            return System.Net.WebUtility.HtmlEncode(html);
        }
    }
}
