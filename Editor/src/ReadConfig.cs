/*
 * Builds an in-memory XML settings document with a declaration, one root element and one text
 * element per setting. The constructor seeds every setting with a default value. readXml and
 * ModifyXml then look settings up by element name under the root.
 */
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization; 
namespace Editor
{
    /// <summary>
    /// Holds program settings under one &lt;VelsaTecProgram&gt; root, one text child per setting,
    /// e.g. PageNum starts as "0".
    /// </summary>
    public class ReadConfig
    {
        public XmlDocument doc;
        public ReadConfig()
        {
            doc = new XmlDocument();
            //加入XML的声明段落,<?xml version="1.0" encoding="UTF-8"?>   
            XmlNode node = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // The declaration and root must be appended before any addNode call, because addNode
            // looks up the root and would fail without it.
            doc.AppendChild(node);
            XmlNode root = doc.CreateElement("VelsaTecProgram");
            doc.AppendChild(root);
            addNode("License", "121");
            addNode("PageNum", "0");
            addNode("BasemapPath", "");
            addNode("CoverPath", "");
            addNode("PagePath", "");
            addNode("Title", "");
            addNode("ColorA", "");
            addNode("ColorR", "");
            addNode("ColorG", "");
            addNode("ColorB", "");
            addNode("Font", "");
            addNode("FontSize", "");
            addNode("FontBlod", "");
            addNode("FontStyle", "");
            addNode("Language", "");
        }
        /// <summary>
        /// The name must be a valid XML element name or CreateElement throws. Adding an existing
        /// name creates a second element, and lookups then return only the first one.
        /// </summary>
        public void addNode(string name,string attribute)
        {
            XmlNode root = doc.SelectSingleNode("VelsaTecProgram");  //查找<VelsaTecProgram>
            XmlElement xe1 = doc.CreateElement(name);//创建一个<Node>节点   
            xe1.InnerText = attribute;
            root.AppendChild(xe1);//添加到<VelsaTecProgram>节点中   
        }
        /// <summary>
        /// 读取节点内容
        /// </summary> 
        public string readXml(string nodeName)
        {
            // An unknown nodeName gives a null node, so reading InnerText throws
            // NullReferenceException.
            XmlNode xn = doc.SelectSingleNode("/VelsaTecProgram/"+nodeName);
            return xn.InnerText;
        }

        public void ModifyXml(string nodeName,string innerText)
        {
            // Only settings created through addNode can be modified. An unknown name throws in the
            // same way as in readXml.
            XmlNode xn = doc.SelectSingleNode("/VelsaTecProgram/" + nodeName);
            xn.InnerText = innerText;
        }
    }
}
