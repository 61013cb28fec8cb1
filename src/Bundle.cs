/*
 * XML-serialized bundle record: name and unlocked flag stored as attributes.
 */
using System.Xml;
using System.Xml.Serialization;


public class Bundle  {

	[XmlAttribute("name")]
	public string name;

	[XmlAttribute("unlocked")]
	public bool unlocked;



}
