// Replacement for the XMLParser plug-in: builds a tree of XMLNodes with System.Xml. A node holds
// "_text", "@attribute" values and, per child name, the list of those children.
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class XMLParser
{
	public XMLNode Parse(string content)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(content);
		XMLNode root = new XMLNode();
		root.Add(doc.DocumentElement);
		return root;
	}
}

public class XMLNode
{
	readonly Dictionary<string, object> values = new Dictionary<string, object>();

	internal void Add(XmlElement element)
	{
		object list;
		if (!values.TryGetValue(element.Name, out list)) values[element.Name] = list = new XMLNodeList();
		XMLNode node = new XMLNode();
		foreach (XmlAttribute a in element.Attributes) node.values["@" + a.Name] = a.Value;
		string text = string.Empty;
		foreach (XmlNode child in element.ChildNodes)
		{
			if (child is XmlElement) node.Add((XmlElement)child);
			else if (child is XmlText || child is XmlCDataSection) text += child.Value;
		}
		node.values["_text"] = text.Trim();
		((XMLNodeList)list).Add(node);
	}

	/// <summary>"level>0>cargo>2": child name, index, child name, index; null where missing.</summary>
	public XMLNode GetNode(string path)
	{
		return Walk(path.Split('>')) as XMLNode;
	}

	public XMLNodeList GetNodeList(string path)
	{
		return Walk(path.Split('>')) as XMLNodeList;
	}

	/// <summary>"_text" for the text, "@name" for an attribute; null where missing.</summary>
	public string GetValue(string key)
	{
		object v;
		return values.TryGetValue(key, out v) ? v as string : null;
	}

	object Walk(string[] parts)
	{
		object current = this;
		for (int i = 0; i < parts.Length && current != null; i++)
		{
			int index;
			if (current is XMLNodeList && int.TryParse(parts[i], out index))
			{
				XMLNodeList list = (XMLNodeList)current;
				current = index >= 0 && index < list.Count ? list[index] : null;
			}
			else if (current is XMLNode)
			{
				object next;
				current = ((XMLNode)current).values.TryGetValue(parts[i], out next) ? next : null;
			}
			else current = null;
		}
		return current;
	}
}

public class XMLNodeList : ArrayList { }
