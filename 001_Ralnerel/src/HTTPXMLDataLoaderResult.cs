using System.Xml;

/// <summary>
/// XML 다운로드 결과.
/// complete is true when the address answered and the answer is XML; data is the text received, xml the parsed document.
/// </summary>
public class HTTPXMLDataLoaderResult
{
	public bool complete;
	public string data;
	public XmlDocument xml;
}
