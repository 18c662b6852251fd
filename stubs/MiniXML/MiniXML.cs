// Stand-in for the MiniXML parser: hands the text on to System.Xml.Linq and returns the root element as a tree of nodes.
using System.Collections.Generic;
using System.Xml.Linq;

namespace MiniXML
{
	public enum XMLNodeType { Element, Text, Comment, ProcessingInstruction }

	public class XMLNode
	{
		public XMLNodeType type;
		public Dictionary<string, string> Attributes = new Dictionary<string, string>();
		public List<XMLNode> Children = new List<XMLNode>();

		internal static XMLNode From(XNode node)
		{
			XElement element = node as XElement;
			if (element == null)
			{
				XMLNodeType type = node is XComment ? XMLNodeType.Comment
					: node is XProcessingInstruction ? XMLNodeType.ProcessingInstruction
					: XMLNodeType.Text;
				return new XMLNode { type = type };
			}
			XMLElement result = new XMLElement { type = XMLNodeType.Element };
			foreach (XAttribute attribute in element.Attributes()) result.Attributes[attribute.Name.LocalName] = attribute.Value;
			foreach (XNode child in element.Nodes()) result.Children.Add(From(child));
			return result;
		}
	}

	public class XMLElement : XMLNode
	{
	}

	public static class XML
	{
		// Malformed text throws System.Xml.XmlException.
		public static XMLElement Parse(string text)
		{
			return (XMLElement)XMLNode.From(XDocument.Parse(text).Root);
		}
	}
}
