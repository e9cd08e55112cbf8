using System.Xml;
using IIPSDK;
using Forms = System.Windows.Forms;

namespace EasySign
{
    /// <summary>
    /// Reads the settings the Editor writes: adencrp.oss beside the program, decrypted with the
    /// key name and password the Editor encrypts it with.
    /// </summary>
    public class ReadConfig
    {
        public XmlDocument doc;
        public ReadConfig()
        {
            IIPCXmlKeycrypt sri = new IIPCXmlKeycrypt();
            doc = sri.Decrypt(Forms.Application.StartupPath + "\\adencrp.oss", "<KEY_NAME>", "<KEY_PASSWORD>");
        }
        /// <summary>
        /// 读取节点内容
        /// </summary>
        public string readXml(string nodeName)
        {
            XmlNode xn = doc.SelectSingleNode("/VelsaTecProgram/" + nodeName);
            return xn.InnerText;
        }
        /// <summary>
        /// True only when the Editor wrote the licence with its frame box ticked.
        /// </summary>
        public bool readLicenseXml()
        {
            return readXml("License") == "3213131313";
        }
    }
}
