// Stand-in for DevExpress (XtraReports scripting and the code parser, Core area), written from 002's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace DevExpress.XtraReports {
    /// <summary>A report object whose events can be handled by scripts.</summary>
    public interface IScriptable {
        DevExpress.XtraReports.UI.XRScriptsBase Scripts { get; }
    }
}
namespace DevExpress.XtraReports.UI {
    /// <summary>The script handler names of one component: one string property per event.</summary>
    public abstract class XRScriptsBase {
        protected XRScriptsBase(IComponent component) { Component = component; }
        public IComponent Component { get; private set; }
        public DevExpress.XtraReports.ScriptLanguage ScriptLanguage { get; set; }
        string ComponentName { get { return Component != null && Component.Site != null ? Component.Site.Name : "component"; } }
        public IEnumerable<T> EnumerateScriptsProperties<T>(Func<PropertyDescriptor, T> selector) {
            return TypeDescriptor.GetProperties(this).Cast<PropertyDescriptor>().Where(x => x.PropertyType == typeof(string) && !x.IsReadOnly).Select(selector);
        }
        /// <summary>The event name without its "On" prefix (OnBeforePrint: BeforePrint).</summary>
        public string GetDefaultSuffix(string propertyName) {
            return propertyName.StartsWith("On", StringComparison.Ordinal) ? propertyName.Substring(2) : propertyName;
        }
        public string GetDefaultPropertyValue(string eventName) { return ComponentName + "_" + GetDefaultSuffix(eventName); }
        public string GetProcNameOrDefault(string eventName) {
            var value = (string)FindProperty(eventName).GetValue(this);
            return string.IsNullOrEmpty(value) ? GetDefaultPropertyValue(eventName) : value;
        }
        public void SetPropertyValue(string eventName, string value) { FindProperty(eventName).SetValue(this, value); }
        public string GenerateDefaultEventScript(string eventName) { return GenerateDefaultEventScript(eventName, GetDefaultPropertyValue(eventName)); }
        public string GenerateDefaultEventScript(string eventName, string methodName) {
            switch(ScriptLanguage) {
                case DevExpress.XtraReports.ScriptLanguage.VisualBasic:
                    return string.Format("Private Sub {0}(ByVal sender As Object, ByVal e As System.EventArgs)\r\n\r\nEnd Sub\r\n", methodName);
                case DevExpress.XtraReports.ScriptLanguage.JScript:
                    return string.Format("function {0}(sender, e) {{\r\n\r\n}}\r\n", methodName);
                default:
                    return string.Format("private void {0}(object sender, System.EventArgs e) {{\r\n\r\n}}\r\n", methodName);
            }
        }
        PropertyDescriptor FindProperty(string eventName) {
            var properties = TypeDescriptor.GetProperties(this);
            return properties[eventName] ?? properties.Cast<PropertyDescriptor>().First(x => x.DisplayName == eventName);
        }
    }
}
namespace DevExpress.CodeParser {
    public enum ParserLanguageID { CS, VB, JS }
    public enum ParserVersion { VisualStudioNet2012 }
    public class NodeList : List<LanguageElement> { }
    public class LanguageElement {
        readonly NodeList nodes = new NodeList();
        public string Name { get; set; }
        public NodeList Nodes { get { return nodes; } }
    }
    public struct SourcePoint { public SourcePoint(int line) : this() { Line = line; } public int Line { get; private set; } }
    public struct SourceRange { public SourceRange(SourcePoint top) : this() { Top = top; } public SourcePoint Top { get; private set; } }
    public class Param : LanguageElement { public string ParamType { get; set; } }
    public class Method : LanguageElement {
        readonly NodeList parameters = new NodeList();
        public SourceRange Range { get; set; }
        public NodeList Parameters { get { return parameters; } }
    }
    /// <summary>A plain stand-in for the code parser: finds top-level method headers (name, line, parameter types) with one pattern per language.</summary>
    public abstract class ParserBase {
        protected abstract Regex MethodPattern { get; }
        protected abstract string ParamType(string parameter);
        public LanguageElement ParseString(string code) {
            var root = new LanguageElement();
            if(code == null)
                return root;
            foreach(Match m in MethodPattern.Matches(code)) {
                var method = new Method { Name = m.Groups["name"].Value, Range = new SourceRange(new SourcePoint(code.Substring(0, m.Index).Count(c => c == '\n') + 1)) };
                foreach(var p in m.Groups["params"].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    method.Parameters.Add(new Param { ParamType = ParamType(p.Trim()) });
                root.Nodes.Add(method);
            }
            return root;
        }
    }
    public static class ParserFactory {
        public static ParserBase CreateParser(ParserLanguageID language, ParserVersion version) {
            switch(language) {
                case ParserLanguageID.VB: return new VBParser();
                case ParserLanguageID.JS: return new JSParser();
                default: return new CSParser();
            }
        }
        sealed class CSParser : ParserBase {
            /// <summary>
            /// In this stub only methods declared void, with the modifiers listed, are found; the
            /// DevExpress parser reads the whole code and also gives methods with other return
            /// types.
            /// </summary>
            static readonly Regex pattern = new Regex(@"^[ \t]*(?:(?:private|public|protected|internal|static)\s+)*void\s+(?<name>\w+)\s*\((?<params>[^)]*)\)", RegexOptions.Multiline);
            protected override Regex MethodPattern { get { return pattern; } }
            protected override string ParamType(string parameter) { var parts = parameter.Split((char[])null, StringSplitOptions.RemoveEmptyEntries); return parts.Length > 1 ? parts[parts.Length - 2] : ""; }
        }
        sealed class VBParser : ParserBase {
            /// <summary>
            /// Only Sub declarations match in this stub, so a VB Function is never returned, unlike
            /// the DevExpress parser, which parses all method declarations.
            /// </summary>
            static readonly Regex pattern = new Regex(@"^[ \t]*(?:(?:Private|Public|Protected|Friend|Shared)\s+)*Sub\s+(?<name>\w+)\s*\((?<params>[^)]*)\)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            protected override Regex MethodPattern { get { return pattern; } }
            protected override string ParamType(string parameter) { int i = parameter.LastIndexOf(" As ", StringComparison.OrdinalIgnoreCase); return i < 0 ? "" : parameter.Substring(i + 4).Trim(); }
        }
        sealed class JSParser : ParserBase {
            static readonly Regex pattern = new Regex(@"^[ \t]*function\s+(?<name>\w+)\s*\((?<params>[^)]*)\)", RegexOptions.Multiline);
            protected override Regex MethodPattern { get { return pattern; } }
            protected override string ParamType(string parameter) { return ""; }
        }
    }
}
