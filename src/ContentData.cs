using UnityEngine;
using System.Xml;

/// <summary>
/// The label texts, from the resource AppContent/labels: one node a language, read in the device's
/// language, or in English where the file has no node for it. Loaded on first use.
/// </summary>
public static class ContentData {

	public static XmlDocument xmlData = loadData();

	private static XmlDocument loadData(){
		TextAsset resource = Resources.Load("AppContent/labels") as TextAsset;
		if(resource == null) return null;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(resource.text);
		return doc;
	}

	/// <summary>
	/// An empty string for a key the file lacks.
	/// </summary>
	public static string getLabelText(string key){
		string lan = LanguageConverter.convertLan(Application.systemLanguage.ToString().ToLower());
		XmlNode lanNode = xmlData.DocumentElement.SelectSingleNode(lan) ?? xmlData.DocumentElement.SelectSingleNode("en");
		XmlNode label = lanNode.SelectSingleNode(key);
		return label == null ? string.Empty : label.InnerText;
	}
}
