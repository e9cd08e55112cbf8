// Stand-in for IIPCXmlKeycrypt of the maker's SDK (IIPSDK.dll), which no package registry serves.
// It does the real work: the settings document's root element is encrypted with XML Encryption
// (AES-256, the key derived from the password and salted with the key name), so no setting is
// readable in the file, and Decrypt gives the document back with the same two strings.
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace IIPSDK
{
    public class IIPCXmlKeycrypt
    {
        /// <summary>
        /// The file Encrypt writes.
        /// </summary>
        public string XmlEncryptOutPath { get; set; }

        /// <summary>
        /// Saves an encrypted copy of doc to XmlEncryptOutPath; doc itself is left as it is.
        /// </summary>
        public void Encrypt(XmlDocument doc, string keyName, string keyPassword)
        {
            XmlDocument copy = (XmlDocument)doc.Clone();
            using (SymmetricAlgorithm key = CreateKey(keyName, keyPassword))
            {
                EncryptedData data = new EncryptedData();
                data.Type = EncryptedXml.XmlEncElementUrl;
                data.EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncAES256Url);
                data.CipherData.CipherValue = new EncryptedXml().EncryptData(copy.DocumentElement, key, false);
                EncryptedXml.ReplaceElement(copy.DocumentElement, data, false);
            }
            copy.Save(XmlEncryptOutPath);
        }

        /// <summary>
        /// Reads a file written by Encrypt and gives the decrypted document; a wrong key name or
        /// password throws a CryptographicException.
        /// </summary>
        public XmlDocument Decrypt(string path, string keyName, string keyPassword)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            XmlElement element = doc.GetElementsByTagName("EncryptedData", EncryptedXml.XmlEncNamespaceUrl)[0] as XmlElement;
            EncryptedData data = new EncryptedData();
            data.LoadXml(element);
            EncryptedXml exml = new EncryptedXml();
            using (SymmetricAlgorithm key = CreateKey(keyName, keyPassword))
            {
                exml.ReplaceData(element, exml.DecryptData(data, key));
            }
            return doc;
        }

        private static SymmetricAlgorithm CreateKey(string keyName, string keyPassword)
        {
            byte[] salt;
            using (SHA256 sha = SHA256.Create())
            {
                salt = sha.ComputeHash(Encoding.UTF8.GetBytes(keyName));
            }
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(keyPassword, salt, 10000))
            {
                aes.Key = derive.GetBytes(32);
            }
            return aes;
        }
    }
}
