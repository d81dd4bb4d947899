using System.Xml;

/// <summary>
/// An XML text read into a document and searched with XPath. Given a path, the nodes it selects
/// are kept so that getNodeString reads a child of one of them.
/// </summary>
public class XMLStringParser
{
	private XmlDocument document = new XmlDocument();
	private XmlNodeList nodeList;

	public XMLStringParser(string text)
	{
		document.LoadXml(text);
	}

	public XMLStringParser(string text, string path) : this(text)
	{
		nodeList = getNodeListByPath(path);
	}

	public XmlNode nodeFromPath(string path)
	{
		return document.SelectSingleNode(path);
	}

	public XmlNodeList getNodeListByPath(string path)
	{
		return document.SelectNodes(path);
	}

	/// <summary>
	/// The text of the child named name of the index-th node of the kept list.
	/// </summary>
	public string getNodeString(int index, string name)
	{
		return nodeList[index][name].InnerText;
	}
}
