/*
 * Packs a set of files into one container and reads them back. The layout is an 8-byte Int64
 * header length, then a BinaryFormatter-serialized CVT_FilesInfo holding parallel lists of file
 * names and sizes, then each file's bytes concatenated in list order. CreateEhlByFiles gathers
 * names and sizes from a numbered file sequence and hands them to CreateEhl, which writes that
 * layout. GetFilesInfo reads the header back and records the source path, which getFile needs to
 * find one body by summing earlier sizes. The other readers parse the header themselves and read
 * the first body, or every body, straight after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;


namespace Entity
{
    /// <summary>
    /// BinaryFormatter requires this attribute, and it writes every field, private ones included,
    /// into the container header.
    /// </summary>
    [Serializable]
    public class CVT_FilesInfo
    {
        /// <summary>
        /// Name and size are parallel lists: size[i] is the byte length of the file named Name[i],
        /// and list order is the order of the bodies in the container.
        /// </summary>
        public List<string> Name { get; set; }
        public List<long> size { get; set; }

        public int indexOfPoint;
        /// <summary>
        /// Assigned only by GetFilesInfo, and getFile opens this path, so getFile must be called on
        /// an instance returned from there.
        /// </summary>
        private string srcName;

        public CVT_FilesInfo()
        {
            Name = new List<string>();
            size = new List<long>();
        }

        /// <summary>
        /// Appends to both lists together, which keeps them the same length.
        /// </summary>
        public void AddNewFileInfo(string str, long si)
        {
            Name.Add(str);
            size.Add(si);
        }

        // 从文件中得到文件信息
        public static CVT_FilesInfo GetFilesInfo(string srcPath)
        {
            // The first 8 bytes hold the header length written by CreateEhl with BitConverter, so
            // reader and writer use the same machine byte order.
            FileStream fs = new FileStream(srcPath, FileMode.Open);
            byte[] byteLong = new byte[8];
            fs.Read(byteLong, 0, 8);
            long headLength = BitConverter.ToInt64(byteLong, 0);
            byte[] headbyte = new byte[headLength];
            fs.Read(headbyte, 0, Convert.ToInt32(headLength));
            Stream ms = new MemoryStream(headbyte);
            BinaryFormatter binFormat = new BinaryFormatter();
            // The binder limits deserialization to CVT_FilesInfo and its two list types; any other
            // type in the header raises SerializationException.
            binFormat.Binder = new FilesInfoBinder();
            CVT_FilesInfo cfiles = binFormat.Deserialize(ms) as CVT_FilesInfo;

            fs.Flush();
            fs.Dispose();
            fs.Close();

            // Stored so that getFile can reopen the container later.
            cfiles.srcName = srcPath;

            return cfiles;

        }

        // 根据序号得到文件, 保存到dstPath
        public void getFile(int index, string dstPath)
        {
            long all = 8;    // all为从EHL起始位置到该文件内容起始位置的偏移量

            // Opened read-only with FileShare.Read; the other readers here use FileStream's
            // default of read-write access.
            FileStream fs = new FileStream(srcName, FileMode.Open, FileAccess.Read, FileShare.Read);

            byte[] byteLong = new byte[8];      
            fs.Read(byteLong, 0, 8);
            long headLength = BitConverter.ToInt64(byteLong, 0);
            all += headLength;       // all + head头的长度


            // Example: header length 200 and sizes [100, 50, 30] with index 2 give 8 + 200 + 100 +
            // 50 = 358 as the start of the third body.
            for (int i = 0; i < index; i++)
            {
                all += size[i];
            }

            // size[index] throws ArgumentOutOfRangeException when index is negative or not below
            // the entry count.
            byteLong = new byte[Convert.ToInt32(size[index])];
            fs.Position = all;
            fs.Read(byteLong, 0, Convert.ToInt32(size[index]));

            fs.Flush();
            fs.Dispose();
            fs.Close();
            // FileMode.Create overwrites any existing file at dstPath.
            FileStream fs3 = new FileStream(dstPath, FileMode.Create);
            fs3.Write(byteLong, 0, byteLong.Length);
            fs3.Flush();
            fs3.Dispose();
            fs3.Close();
        }

        /// <summary>
        /// Body 0 starts right after the header, so it is read from where the header read left off
        /// and no offset sum is needed.
        /// </summary>
        public static void GetTheFirstFile(string srcPath, string dstPath)
        {
            FileStream fs = new FileStream(srcPath, FileMode.Open);
            byte[] byteLong = new byte[8];
            fs.Read(byteLong, 0, 8);
            long headLength = BitConverter.ToInt64(byteLong, 0);
            byte[] headbyte = new byte[headLength];
            fs.Read(headbyte, 0, Convert.ToInt32(headLength));
            Stream ms = new MemoryStream(headbyte);
            BinaryFormatter binFormat = new BinaryFormatter();
            binFormat.Binder = new FilesInfoBinder();
            CVT_FilesInfo cfiles = binFormat.Deserialize(ms) as CVT_FilesInfo;

            // With no entries, size[0] throws before anything is written.
            byteLong = new byte[Convert.ToInt32(cfiles.size[0])];
            fs.Read(byteLong, 0, Convert.ToInt32(cfiles.size[0]));
            fs.Flush();
            fs.Dispose();
            fs.Close();
            // Only the write to dstPath is inside the try; a failure there is swallowed and the
            // caller gets no sign of it, while read errors above still propagate.
            try
            {
                FileStream fs2 = new FileStream(dstPath, FileMode.Create);
                fs2.Write(byteLong, 0, byteLong.Length);
                fs2.Flush();
                fs2.Dispose();
                fs2.Close();
            }
            catch
            {
            }
        }


        // 从文件中获得图片
        public BitmapImage getImage(string srcPath)
        {
            // Uses none of this instance's state: it reads srcPath's header afresh and decodes
            // body 0 as a WPF bitmap.
            FileStream fs = new FileStream(srcPath, FileMode.Open);
            byte[] byteLong = new byte[8];
            fs.Read(byteLong, 0, 8);
            long headLength = BitConverter.ToInt64(byteLong, 0);
            byte[] headbyte = new byte[headLength];
            fs.Read(headbyte, 0, Convert.ToInt32(headLength));
            Stream ms = new MemoryStream(headbyte);
            BinaryFormatter binFormat = new BinaryFormatter();
            binFormat.Binder = new FilesInfoBinder();
            CVT_FilesInfo cfiles = binFormat.Deserialize(ms) as CVT_FilesInfo;

            byteLong = new byte[Convert.ToInt32(cfiles.size[0])];
            fs.Read(byteLong, 0, Convert.ToInt32(cfiles.size[0]));
            fs.Flush();
            fs.Dispose();
            fs.Close();
            BitmapImage bit = new BitmapImage();
            bit.BeginInit();
            // The bytes are wrapped in a new MemoryStream, so the bitmap does not rely on the
            // file, which is already closed.
            bit.StreamSource = new MemoryStream(byteLong);

            bit.EndInit();
            return bit;
        }

        /// <summary>
        /// Decodes every body in header order. This relies on the bodies being contiguous, so each
        /// Read continues where the last one ended. Returns true once all are added; otherwise
        /// exceptions propagate.
        /// </summary>
        public bool getAllImage(string srcPath, ObservableCollection<BitmapImage> aImage)
        {
            FileStream fs = new FileStream(srcPath, FileMode.Open);
            byte[] byteLong = new byte[8];
            fs.Read(byteLong, 0, 8);
            long headLength = BitConverter.ToInt64(byteLong, 0);
            byte[] headbyte = new byte[headLength];
            fs.Read(headbyte, 0, Convert.ToInt32(headLength));
            Stream ms = new MemoryStream(headbyte);
            BinaryFormatter binFormat = new BinaryFormatter();
            binFormat.Binder = new FilesInfoBinder();
            CVT_FilesInfo cfiles = binFormat.Deserialize(ms) as CVT_FilesInfo;

            // Appends to aImage in place and keeps any items it already holds.
            for (int i = 0; i < cfiles.size.Count; i++)
            {
                byteLong = new byte[Convert.ToInt32(cfiles.size[i])];
                fs.Read(byteLong, 0, Convert.ToInt32(cfiles.size[i]));
                BitmapImage bit = new BitmapImage();
                bit.BeginInit();
                bit.StreamSource = new MemoryStream(byteLong);

                bit.EndInit();
                aImage.Add(bit);
                bit = null;
                byteLong = null;
            }
            fs.Flush();
            fs.Dispose();
            fs.Close();
            return true;
        }

        // 根据给出的文件构建EHL, 保存到dstPath
        public static void CreateEhlByFiles(string path, string name, string suffix, string dstPath, int startIndex, int endIndex)
        {            
            // Only the file list is built here; CreateEhl then opens the same files again by name
            // under path.
            CVT_FilesInfo cfiles = new CVT_FilesInfo();
            string pathSrc = "";
            // Ascending when startIndex is below endIndex. When the two are equal, the second loop
            // adds that single file. Example: name img, suffix png, start 1 and end 3 give
            // img1.png, img2.png, img3.png, with sizes from FileInfo.Length, which throws
            // FileNotFoundException for a missing file.
            if (startIndex < endIndex)
            {
                for (Int32 index = startIndex; index <= endIndex; ++index)
                {
                    pathSrc = path + "\\" + name + index.ToString() + "." + suffix;
                    System.IO.FileInfo file = new System.IO.FileInfo(pathSrc);
                    // Only the bare file name is stored, so CreateEhl resolves it against path.
                    cfiles.AddNewFileInfo(name + index.ToString() + "." + suffix, file.Length);
                }
            }
            else
            {
                for (Int32 index = endIndex; index >= startIndex; --index)
                {
                    pathSrc = path + "\\" + name + index.ToString() + "." + suffix;
                    System.IO.FileInfo file = new System.IO.FileInfo(pathSrc);
                    cfiles.AddNewFileInfo(name + index.ToString() + "." + suffix, file.Length);
                }
            }

            CreateEhl(cfiles, path, dstPath);
        }

        /// <summary>
        /// Writes the header, then the bodies in cfiles.Name order. Each file must still be the
        /// size recorded in cfiles.size, because readers locate bodies from those sizes and not
        /// from the bodies themselves.
        /// </summary>
        public static void CreateEhl(CVT_FilesInfo cfiles, string path, string dstPath)
        {
            #region (1) 构建CVT_FilesInfo文件
            MemoryStream memStream = new MemoryStream();
            BinaryFormatter binFormat = new BinaryFormatter();
            // Serialized without a binder, but readers accept only CVT_FilesInfo and its list
            // types, so the header must contain nothing else.
            binFormat.Serialize(memStream, cfiles);
            byte[] headbyte = memStream.ToArray();
            memStream.Flush();
            memStream.Dispose();
            memStream.Close();
            #endregion
            FileStream fs;
            byte[] longByte;

            fs = new FileStream(dstPath, FileMode.Create, FileAccess.Write);

            // Convert.ToInt64 widens the int length, so exactly 8 bytes are written to match the
            // 8-byte read in every reader.
            longByte = BitConverter.GetBytes(Convert.ToInt64(headbyte.Length));
            fs.Write(longByte, 0, 8);   // 保存头文件的大小
            fs.Write(headbyte, 0, headbyte.Length);   // 保存头文件

            FileStream fsT;
            byte[] temp;
            // 写入文件
            for (int i = 0; i < cfiles.Name.Count; i++)
            {
                // Each file is read whole into memory, and its current length is used here rather
                // than cfiles.size[i].
                fsT = new FileStream(path + "\\" + cfiles.Name[i], FileMode.Open, FileAccess.Read);
                temp = new byte[fsT.Length];
                fsT.Read(temp, 0, Convert.ToInt32(fsT.Length));
                fsT.Flush();
                fsT.Close();
                fs.Write(temp, 0, temp.Length);
            }

            fs.Flush();
            fs.Dispose();
            fs.Close();
            
        }

        // 只允许反序列化文件头所需的类型
        private sealed class FilesInfoBinder : SerializationBinder
        {
            /// <summary>
            /// CVT_FilesInfo is matched by exact name and the lists by prefix, because a generic
            /// list's full name also carries the element type's assembly details after the comma.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(CVT_FilesInfo).FullName)
                {
                    return typeof(CVT_FilesInfo);
                }
                if (typeName.StartsWith("System.Collections.Generic.List`1[[System.String,", StringComparison.Ordinal))
                {
                    return typeof(List<string>);
                }
                if (typeName.StartsWith("System.Collections.Generic.List`1[[System.Int64,", StringComparison.Ordinal))
                {
                    return typeof(List<long>);
                }
                throw new SerializationException("Unexpected type: " + typeName);
            }
        }
    }
}
