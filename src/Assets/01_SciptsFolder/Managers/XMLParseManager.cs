/*
 * Loads the data table in the XML text asset at Resources path "XML/" + name and returns it parsed
 * as an XmlDocument.
 */
using UnityEngine;
using System.Xml;

//데이터 테이블(Resources/XML/이름.xml) 로드
public class XMLParseManager : CSingleton<XMLParseManager>
{
    public XmlDocument Parse(string name)
    {
        TextAsset textAsset = Resources.Load("XML/" + name, typeof(TextAsset)) as TextAsset;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);

        return xmlDoc;
    }
}
