/*
 * Encrypts and decrypts one XML element in place with XML Encryption and a symmetric key. Encrypt
 * replaces the first element with a given tag by an EncryptedData element whose method URL
 * reflects the key's type and size; Decrypt turns the first EncryptedData element back into
 * plaintext. jiami walks every XML file under SystemEntity.MainPath, encrypts the BasePageEntity
 * element of each one that PathJudge classes as 3, and writes the file back. jiemi1 decrypts one
 * file and saves the result as tempfile.xml. Both wrappers build a RijndaelManaged key from a
 * fixed string.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.Windows;
namespace Entity
{
    public class Keycrypt
    {
        public void Encrypt(XmlDocument Doc, string ElementName, SymmetricAlgorithm Key)
        {
            // Only the first element with this tag name is encrypted.
            XmlElement elementToEncrypt = Doc.GetElementsByTagName(ElementName)[0] as XmlElement;
            EncryptedXml exml = new EncryptedXml();

            // false encrypts the whole element, tags included, and not just its content; it must
            // agree with the false passed to ReplaceElement below.
            byte[] ed = exml.EncryptData(elementToEncrypt, Key, false);

            EncryptedData data = new EncryptedData();

            // XmlEncElementUrl marks the payload as a whole element, so decryption restores the
            // element and not only its content.
            data.Type = EncryptedXml.XmlEncElementUrl;

            string encryptionMethodUrl = null;

            // The method URL must match the key type; a Rijndael key of another size leaves the
            // URL null.
            if (Key is TripleDES)
                encryptionMethodUrl = EncryptedXml.XmlEncTripleDESUrl;
            else if (Key is DES)
                encryptionMethodUrl = EncryptedXml.XmlEncDESUrl;
            // Example: a 16-byte key assigned to RijndaelManaged sets KeySize to 128, which
            // selects the AES-128 URL.
            if (Key is Rijndael)
                switch (Key.KeySize)
                {
                    case 128: encryptionMethodUrl = EncryptedXml.XmlEncAES128Url;
                        break;
                    case 192: encryptionMethodUrl = EncryptedXml.XmlEncAES192Url;
                        break;
                    case 256: encryptionMethodUrl = EncryptedXml.XmlEncAES256Url;
                        break;
                }

            data.EncryptionMethod = new EncryptionMethod(encryptionMethodUrl);

            data.CipherData.CipherValue = ed;

            // Only the in-memory document changes; callers must save it themselves.
            EncryptedXml.ReplaceElement(elementToEncrypt,data,false);
        }


        public void Decrypt(XmlDocument Doc, SymmetricAlgorithm Alg)
        {
            try
            {
                // Only the first EncryptedData element found is decrypted.
                XmlElement encryptedElement = Doc.GetElementsByTagName("EncryptedData")[0] as XmlElement;

                EncryptedData data = new EncryptedData();
                data.LoadXml(encryptedElement);

                EncryptedXml exml = new EncryptedXml();

                // Any exception here, such as one from a missing element or a key that cannot
                // decrypt the data, is swallowed by the empty catch and leaves the document as it
                // was.
                byte[] rgbOutput = exml.DecryptData(data, Alg);

                exml.ReplaceData(encryptedElement, rgbOutput);
            }
            catch { 
            }
        }


        public void jiemi1(string filename)
        {
            RijndaelManaged Key = new RijndaelManaged();

            try
            {
                // Encoding.Unicode uses two bytes per character, so the key is twice the string's
                // length; Rijndael accepts only 16, 24 or 32 bytes.
                byte[] bb = System.Text.Encoding.Unicode.GetBytes("KEY_HERE");     // 16bytes    128bits

                Key.Key = bb;

                XmlDocument doc = new XmlDocument();
                // A null XmlResolver stops Load from fetching external DTDs or entities.
                doc.XmlResolver = null;
                doc.PreserveWhitespace = true;
                doc.Load(filename);           // 指定config文件     
                Decrypt(doc, Key);            //用对称密钥解密     
                // Clear releases the key material, and it runs only after Decrypt has used the
                // key.
                if (Key != null)
                    Key.Clear();
                // The relative path puts tempfile.xml in the process's current directory,
                // overwriting any earlier copy.
                doc.Save("tempfile.xml");      // 保存临时解密文件     
            }
            catch
            { 
            }
        }


        public static void jiami()
        {
            try
            {
                // One key object serves every file: each iteration sets Key before use and clears
                // it afterwards.
                RijndaelManaged Key = new RijndaelManaged();

                string path = SystemEntity.MainPath;
                System.IO.DirectoryInfo fileDirectory = new System.IO.DirectoryInfo(path);
                foreach (FileInfo files in fileDirectory.GetFiles("*.xml", SearchOption.AllDirectories))
                {
                    // A file that fails, such as one already encrypted, is skipped so the
                    // rest are still encrypted.
                    try
                    {
                        // Only names ending in config.xml, in any letter case, are encrypted;
                        // PathJudge returns 3 for those.
                        if (PathJudge.Judge(files.Name) == 3)
                        {
                            byte[] bb = System.Text.Encoding.Unicode.GetBytes("KEY_HERE");     // 16bytes    128bits

                            Key.Key = bb;

                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            doc.PreserveWhitespace = true;
                            doc.Load(files.FullName);          // 指定config文件
                            Keycrypt crypt = new Keycrypt();
                            // If the file has no BasePageEntity element, the exception is caught
                            // below and the file is left untouched.
                            crypt.Encrypt(doc, "BasePageEntity", Key);            // 用密钥进行加密     
                            if (Key != null)
                                Key.Clear();
                            // The encrypted document overwrites the original file in place.
                            doc.Save(files.FullName);          // 保存文件     
                        }
                    }
                    catch (Exception) {
                    }
                }
            }
            catch (Exception) { 

            }
       
        }




    }
}
