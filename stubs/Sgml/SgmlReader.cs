// Stand-in for the SgmlReader library's SgmlReader and SgmlDtd (namespace Sgml), written from the
// callers in 011 (ProjectCostService.OfxImportDeleteAndContext.cs, TimeExpenseModel.SummariesAndOfx.cs):
// reads an SGML document such as an OFX 1.x file as a stream of element, text and end-element
// nodes. An element whose end tag the DTD lets be left out ("- O") is closed where its text ends,
// as the SGML rules imply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Sgml
{
    public class SgmlDtd
    {
        private readonly HashSet<string> endTagOmissible = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private SgmlDtd(string name, XmlNameTable nameTable)
        {
            Name = name;
            NameTable = nameTable ?? new NameTable();
        }

        public string Name { get; private set; }

        public XmlNameTable NameTable { get; private set; }

        /// <summary>True when the DTD declares the element with an omissible end tag.</summary>
        public bool IsEndTagOmissible(string elementName) => endTagOmissible.Contains(elementName);

        public static SgmlDtd Parse(Uri baseUri, string name, TextReader input, string subset, IWebProxy proxy, XmlNameTable nt)
        {
            var dtd = new SgmlDtd(name, nt);
            var text = (input?.ReadToEnd() ?? string.Empty) + (subset ?? string.Empty);
            // <!ELEMENT (A | B) - O ...> or <!ELEMENT A - O ...>
            foreach (Match m in Regex.Matches(text, @"<!ELEMENT\s+(\([^)]*\)|[\w.%;-]+)\s+-\s+([oO-])", RegexOptions.Singleline))
            {
                if (!m.Groups[2].Value.Equals("O", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                foreach (var element in m.Groups[1].Value.Trim('(', ')').Split(new[] { '|', ',', '&', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    dtd.endTagOmissible.Add(element);
                }
            }

            return dtd;
        }
    }

    public class SgmlReader : IDisposable
    {
        private readonly Stack<string> open = new Stack<string>();
        private readonly Queue<Tuple<XmlNodeType, string, string>> pending = new Queue<Tuple<XmlNodeType, string, string>>();
        private XmlNameTable nameTable = new NameTable();
        private string source;
        private int position;

        public string DocType { get; set; }

        public SgmlDtd Dtd { get; set; }

        public TextReader InputStream { get; set; }

        public IWebProxy WebProxy { get; set; }

        public XmlNodeType NodeType { get; private set; } = XmlNodeType.None;

        public string LocalName { get; private set; }

        public string Value { get; private set; }

        public bool Read()
        {
            if (source == null)
            {
                source = InputStream?.ReadToEnd() ?? string.Empty;
                nameTable = Dtd?.NameTable ?? nameTable;
            }

            while (pending.Count == 0 && Scan())
            {
            }

            if (pending.Count == 0)
            {
                NodeType = XmlNodeType.None;
                return false;
            }

            var node = pending.Dequeue();
            NodeType = node.Item1;
            LocalName = node.Item2 == null ? string.Empty : nameTable.Add(node.Item2);
            Value = node.Item3 ?? string.Empty;
            return true;
        }

        public void Dispose()
        {
            InputStream?.Dispose();
        }

        /// <summary>Reads one tag or text run; false at the end of input (open elements are closed then).</summary>
        private bool Scan()
        {
            if (position >= source.Length)
            {
                while (open.Count > 0)
                {
                    pending.Enqueue(Tuple.Create(XmlNodeType.EndElement, open.Pop(), (string)null));
                }

                return false;
            }

            var lt = source.IndexOf('<', position);
            if (lt != position)
            {
                var end = lt < 0 ? source.Length : lt;
                var text = source.Substring(position, end - position);
                position = end;
                if (text.Trim().Length > 0 && open.Count > 0)
                {
                    pending.Enqueue(Tuple.Create(XmlNodeType.Text, (string)null, WebUtility.HtmlDecode(text)));
                    // The text ends an element whose end tag may be omitted, unless its own end tag follows.
                    var name = open.Peek();
                    if (Dtd != null && Dtd.IsEndTagOmissible(name) && !NextTagIs("</" + name))
                    {
                        pending.Enqueue(Tuple.Create(XmlNodeType.EndElement, open.Pop(), (string)null));
                    }
                }

                return true;
            }

            var gt = source.IndexOf('>', position);
            if (gt < 0)
            {
                position = source.Length;
                return true;
            }

            var tag = source.Substring(position + 1, gt - position - 1).Trim();
            position = gt + 1;
            if (tag.StartsWith("!") || tag.StartsWith("?") || tag.Length == 0)
            {
                return true;
            }

            if (tag.StartsWith("/"))
            {
                var name = tag.Substring(1).Trim();
                if (!open.Contains(name))
                {
                    return true;
                }

                // An end tag closes every element still open inside it.
                while (open.Count > 0)
                {
                    var closed = open.Pop();
                    pending.Enqueue(Tuple.Create(XmlNodeType.EndElement, closed, (string)null));
                    if (closed == name)
                    {
                        break;
                    }
                }

                return true;
            }

            var elementName = tag.Split(' ', '\t', '\r', '\n')[0];
            open.Push(elementName);
            pending.Enqueue(Tuple.Create(XmlNodeType.Element, elementName, (string)null));
            return true;
        }

        private bool NextTagIs(string prefix)
        {
            return string.Compare(source, position, prefix, 0, prefix.Length, StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
