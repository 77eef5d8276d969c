/*
 * Helpers for System.Xml and LINQ to XML. They write DataTable rows as child elements, move an
 * element subtree into a new namespace, and fetch or create child elements (optionally keyed by an
 * attribute or kept as first child) and attributes. They also parse a TimeSpan attribute and run
 * an XPath built from names. Each overload without isNew forwards to the one with it and discards
 * the flag, so behavior lives in the out-parameter versions.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
	using System;
	using System.Data;
	using System.Diagnostics;
	using System.Linq;
	using System.Xml;
	using System.Xml.Linq;
	using System.Xml.XPath;

	[ DebuggerStepThrough ]
	internal static class XmlExtensions
	{
		internal static void AppendDataTableRows( this XmlNode parentNode , string childNodeName , DataTable dataTable )
		{
			if( parentNode == null )
			{
				throw new ArgumentNullException( "parentNode" );
			}

			if( childNodeName == null )
			{
				throw new ArgumentNullException( "childNodeName" );
			}

			if( dataTable == null )
			{
				throw new ArgumentNullException( "dataTable" );
			}

			XmlDocument ownerDocument = parentNode.OwnerDocument;

			// New nodes must come from the parent's document. An XmlDocument itself has no
			// OwnerDocument, so passing one as parentNode is rejected here.
			if( ownerDocument == null )
			{
				throw new InvalidOperationException( "parentNode.OwnerDocument is null" );
			}

			foreach( DataRow dataRow in dataTable.Rows )
			{
				// One element per row, named childNodeName, with an empty namespace URI.
				XmlNode childNode = ownerDocument.CreateNode( "element" , childNodeName , string.Empty );
				parentNode.AppendChild( childNode );

				foreach( DataColumn column in dataRow.Table.Columns )
				{
					// Each column becomes an element named after it, so a column name that is not
					// a valid XML name makes CreateElement throw.
					XmlElement element = ownerDocument.CreateElement( column.ColumnName );
					// ToString uses the current culture for numbers and dates, and DBNull gives
					// empty text.
					element.InnerText = dataRow[ column.ColumnName ].ToString();
					childNode.AppendChild( element );
				}
			}
		}

		internal static void ChangeNamespace( this XElement element , XNamespace newNamespace )
		{
			// The element's own namespace serves as the old one, so the root is always renamed.
			element.ChangeNamespace( element.Name.Namespace , newNamespace );
		}

		internal static void ChangeNamespace( this XElement element , XNamespace oldNamespace , XNamespace newNamespace )
		{
			// The walk descends only through elements in oldNamespace. A child in another
			// namespace stops it for that whole subtree, and attributes are not renamed.
			if( element.Name.Namespace == oldNamespace )
			{
				element.Name = newNamespace + element.Name.LocalName;

				foreach( XElement childElement in element.Elements() )
				{
					childElement.ChangeNamespace( oldNamespace , newNamespace );
				}
			}
		}

		internal static XElement GetOrAddElement( this XContainer container , XName name , bool forceExplicitClosingTag = false , bool mustBeFirst = false )
		{
			return container.GetOrAddElement( name , out bool _ , forceExplicitClosingTag , mustBeFirst );
		}

		internal static XElement GetOrAddElement( this XContainer container , XName name , out bool isNew , bool forceExplicitClosingTag = false , bool mustBeFirst = false )
		{
			isNew = false;

			XElement element = container.Element( name );

			if( element == null )
			{
				isNew = true;

				// Null content writes a self-closing <name />; an empty string forces
				// <name></name>.
				element = new XElement( name , forceExplicitClosingTag ? string.Empty : null );

				if( mustBeFirst )
				{
					container.AddFirst( element );
				}
				else
				{
					container.Add( element );
				}
			}
			else if( mustBeFirst && element.PreviousNode != null )
			{
				// An element not already first is moved to the front. It is removed first because
				// adding an element that still has a parent would add a copy instead.
				element.Remove();
				container.AddFirst( element );
			}

			// An existing self-closing element is switched to an explicit closing tag. The IsEmpty
			// test keeps an element that has content from losing its children to the Value
			// assignment.
			if( element.IsEmpty && forceExplicitClosingTag )
			{
				element.Value = string.Empty;
			}

			return element;
		}

		internal static XElement GetOrAddElement( this XContainer container , XName name , XAttribute keyAttribute , bool forceExplicitClosingTag = false , bool mustBeFirst = false )
		{
			return container.GetOrAddElement( name , keyAttribute , out bool _ , forceExplicitClosingTag , mustBeFirst );
		}

		internal static XElement GetOrAddElement( this XContainer container , XName name , XAttribute keyAttribute , out bool isNew , bool forceExplicitClosingTag = false , bool mustBeFirst = false )
		{
			isNew = false;

			// Elements with this name that lack the key attribute are skipped.
			XElement element = container.Elements( name ).FirstOrDefault( e => (string)e.Attribute( keyAttribute.Name ) == keyAttribute.Value );

			// Matching is an ordinal comparison of attribute text, and only the first match is
			// used.
			if( element == null )
			{
				isNew = true;

				element = new XElement( name , forceExplicitClosingTag ? string.Empty : null );
				// If keyAttribute already belongs to another element, LINQ to XML adds a copy of
				// it here.
				element.Add( keyAttribute );

				if( mustBeFirst )
				{
					container.AddFirst( element );
				}
				else
				{
					container.Add( element );
				}
			}
			else if( mustBeFirst && element.PreviousNode != null )
			{
				element.Remove();
				container.AddFirst( element );
			}

			if( element.IsEmpty && forceExplicitClosingTag )
			{
				element.Value = string.Empty;
			}

			return element;
		}

		internal static XAttribute GetOrAddAttribute( this XElement element , XName name , string value = "" )
		{
			return element.GetOrAddAttribute( name , out bool _ , value );
		}

		internal static XAttribute GetOrAddAttribute( this XElement element , XName name , out bool isNew , string value = "" )
		{
			isNew = false;

			XAttribute attribute = element.Attribute( name );

			// An existing attribute is returned untouched even if its value differs; value is used
			// only when creating a new one.
			if( attribute == null )
			{
				isNew = true;

				attribute = new XAttribute( name , value );
				element.Add( attribute );
			}

			return attribute;
		}

		internal static TimeSpan? ToTimeSpanOrDefault( this XAttribute attribute )
		{
			// A null attribute or unparsable text gives null. Parsing uses the current culture, so
			// 1:30:00 gives 90 minutes.
			return TimeSpan.TryParse( attribute?.Value , out TimeSpan result ) ? result : (TimeSpan?)null;
		}

		internal static XElement XPathSelectElement( this XNode node , params string[] nodeNames )
		{
			// ("a", "b") becomes the relative path a/b from node. There is no namespace resolver,
			// so prefixed names cannot be resolved, and only the first matching element is
			// returned.
			string path = string.Join( "/" , nodeNames );
			return System.Xml.XPath.Extensions.XPathSelectElement( node , path );
		}
	}
}
