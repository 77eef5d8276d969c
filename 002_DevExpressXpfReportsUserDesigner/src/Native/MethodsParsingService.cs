/*
 * Answers questions about methods declared in report script text, for wiring script handlers to
 * events. Each public call parses the script again with a CodeParser parser chosen by script
 * language. It keeps the Method nodes among the parsed root's child nodes and wraps each one in a
 * MethodEntry. Name lookups take the first exact, case-sensitive match. Compatibility is checked
 * by comparing parameter type lists against a handler generated for the event. Nothing is cached
 * between calls.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using DevExpress.CodeParser;
	using System.Collections;
	using DevExpress.Mvvm.Native;
	using DevExpress.XtraReports;
	using DevExpress.XtraReports.UI;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	public class MethodsParsingService {
		/// <summary>
		/// Returns the start line of the first method with this name, or 0 if there is none, so 0
		/// also serves as the not-found value.
		/// </summary>
		public virtual int GetMethodLine(ScriptContent scriptContent, string methodName) {
			Method method = GetMethodByName(scriptContent, methodName);
			if (method == null) return 0;
			return method.Range.Top.Line;
		}
		public virtual bool ContainsMethod(ScriptContent scriptContent, string methodName) {
			Method method = GetMethodByName(scriptContent, methodName);
			return method != null;
		}
		/// <summary>
		/// Builds the default handler for eventName and parses it to get a reference signature. It
		/// then returns the names of script methods whose parameter types match that signature
		/// position by position; return types and parameter names are not compared. An empty array
		/// is returned when the generated handler yields no method.
		/// </summary>
		public virtual string[] GetCompatibleMethodsNames(ScriptContent scriptContent, IScriptable scriptableComponent, string eventName) {
			XRScriptsBase scripts = scriptableComponent.Scripts;
			string defaultEventScript = scripts.GenerateDefaultEventScript(eventName);
			MethodEntry etalonMethod = GetMethods(new ScriptContent(scripts.ScriptLanguage, defaultEventScript)).FirstOrDefault();
			if (etalonMethod == null) {
				return EmptyArray<string>.Instance;
			}
			IEnumerable<MethodEntry> methods = GetMethods(scriptContent);
			return methods.Where(x => x.EqualSignature(etalonMethod)).Select(x => x.Name).ToArray();
		}
		Method GetMethodByName(ScriptContent scriptContent, string methodName) {
			MethodEntry method = GetMethods(scriptContent).FirstOrDefault(x => x.Name == methodName);
			if (method == null) return null;
			return method.Method;
		}
		/// <summary>
		/// ToList builds the entries once, so enumerating the result again does not wrap the nodes
		/// again.
		/// </summary>
		IEnumerable<MethodEntry> GetMethods(ScriptContent scriptContent) {
			NodeList nodeList = GetNodeList(scriptContent);
			return nodeList.OfType<Method>().Select(x => new MethodEntry(x)).ToList();
		}
		NodeList GetNodeList(ScriptContent scriptContent) {
			LanguageElement element = GetParser(scriptContent.Language).ParseString(scriptContent.Script);
			// A null parse result becomes an empty list, so lookups end as not found instead of
			// throwing.
			if (element == null) return new NodeList();
			return element.Nodes;
		}
		static ParserBase GetParser(ScriptLanguage scriptLanguage) {
			return ParserFactory.CreateParser(ScriptLanguageToParserLanguageID(scriptLanguage), ParserVersion.VisualStudioNet2012);
		}
		/// <summary>
		/// Any language other than VisualBasic or JScript, C# included, is parsed as C#.
		/// </summary>
		static ParserLanguageID ScriptLanguageToParserLanguageID(ScriptLanguage scriptLanguage) {
			switch(scriptLanguage) {
				case ScriptLanguage.VisualBasic: {
						return ParserLanguageID.VB;
					}
				case ScriptLanguage.JScript: {
						return ParserLanguageID.JS;
					}
				default: {
						return ParserLanguageID.CS;
					}
			}
		}
	}
	/// <summary>
	/// Pairs a parsed Method with its parameter types, which are read once at construction for
	/// signature comparison.
	/// </summary>
	internal class MethodEntry {
		readonly Method method;
		readonly string[] parameterTypes;
		public MethodEntry(Method method) {
			this.method = method;
			this.parameterTypes = GetParamTypes(method);
		}
		public string Name { get { return method.Name; } }
		public Method Method { get { return method; } }
		static string[] GetParamTypes(Method method) {
			string[] parameterTypes = method.Parameters.OfType<Param>().Select(x => x.ParamType).ToArray();
			return parameterTypes;
		}
		public bool EqualSignature(MethodEntry method) {
			if (parameterTypes.Length != method.parameterTypes.Length) return false;
			for (int i = 0; i < parameterTypes.Length; i++) {
				if (!EqualTypes(method.parameterTypes[i], parameterTypes[i])
				    ) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Two types match when they are equal or when either string contains the other. So
		/// "EventArgs" matches "System.EventArgs", and it also matches "PrintEventArgs". The
		/// comparison is case-sensitive.
		/// </summary>
		static bool EqualTypes(string type1, string type2) {
			if (type1 == type2) return true;
			return type1.IndexOf(type2) != -1 || type2.IndexOf(type1) != -1;
		}
	}
}
