/*
 * Wraps XmlSerializer for reading and writing objects as XML through streams or files. The readers
 * return default(T) instead of throwing: the stream overload only for InvalidOperationException,
 * which XmlSerializer raises for bad or mismatched XML, and the file overload for any exception.
 * The writers return false on InvalidOperationException after showing the message in MessageWindow
 * and logging it through LogServise.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace Entity
{
    public static class XmlHelper
    {
        // 从XML流反序列化对象
        public static T Deserialize<T>(Stream ms)
        {
            try
            {
                // The stream must be seekable; it is rewound to 0 and closed whether or not it
                // holds a T.
                ms.Position = 0;
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                Object result = xmlSerializer.Deserialize(ms);
                ms.Close();
                return (T)result;
            }
            catch(InvalidOperationException)
            {
                ms.Close();
                return default(T);
            }
        }

        public static T Deserialize<T>(string filename)
        {
            XmlDocument doc = new XmlDocument();
            // A null XmlResolver stops Load from fetching external DTDs or entities.
            doc.XmlResolver = null;
            try
            {
                doc.Load(filename);
                // Deserializing from the loaded document means the file is already closed when
                // deserialization starts.
                XmlNodeReader reader = new XmlNodeReader(doc.DocumentElement);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                Object result = xmlSerializer.Deserialize(reader);
                return (T)result;
            }
            catch
            {
                // A missing file, bad XML and a type mismatch all end here, and callers cannot
                // tell any of them from a stored default value.
                return default(T);
            }
        }

        public static bool Serialize(Object o, Stream fs)
        {
            try
            {
                // fs is left open. A failure is shown in a modal WPF dialog, so call this on the
                // UI thread.
                XmlSerializer xmlSerializer = new XmlSerializer(o.GetType());
                xmlSerializer.Serialize(fs, o);
            }
            catch (InvalidOperationException e)
            {
                MessageWindow.Show(e.Message);
                LogServise.WriteError(e);
                return false;
            }
            return true;
        }

        public static bool Serialize(Object o, string filename)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(o.GetType());
                // FileMode.Create truncates any existing file, FileShare.Read lets others read
                // while it is written, and using closes the file even when serialization fails.
                using (Stream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    xmlSerializer.Serialize(fs, o);
                }
            }
            catch (InvalidOperationException e)
            {
                MessageWindow.Show(e.Message);
                LogServise.WriteError(e);
                return false;
            }
            return true;
        }
    }
}
