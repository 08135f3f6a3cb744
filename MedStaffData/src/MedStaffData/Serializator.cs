/*
 * Saves and loads generic lists as XML files, optionally split by size into numbered files, and as
 * BinaryFormatter files. For binary reading, CustomBinaryFormaterBinding rewrites stored type
 * names so that types recorded under the MedStaff.Data, MedStaff.Users and Dictionaries names load
 * from the MedStaffNewDomain or MedStaffDictionaries assemblies. The XML writers serialize into
 * memory, then copy the text line by line to the file, adding a version attribute with the
 * executing assembly's version to the root element. Failures in the file-name based binary methods
 * and the XML loader are rethrown as SerializationException carrying the file name and the
 * original exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.XPath;
using System.Runtime.Serialization;
using System.Security.Cryptography.Xml;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using MedStaffBusiness;
using MedStaffData;

namespace MedStaffData
{
    /// <summary>
    /// Set as the formatter's Binder by ListBinaryDeserialize; each type name read from the stream
    /// is rewritten and then resolved with Type.GetType.
    /// </summary>
    public sealed class CustomBinaryFormaterBinding : System.Runtime.Serialization.SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, String typeName)
        {
            Type visType = null;
            string newType = string.Empty;
            // для типов из Business Logic изменим сборку для десериализации на новую MedStaffNewDomain
            if (typeName.IndexOf("System.Collections.Generic.List`1") != -1)
            {
                // These are plain substring tests over the whole name, assembly parts included,
                // and three separate ifs, so when several markers occur the last match wins: Users
                // over Dictionaries over Data.
                if (typeName.IndexOf("Data") != -1)
                    newType = this.ComputeNewTypeName("Data", "Domain", "MedStaffNewDomain", typeName);
                if (typeName.IndexOf("Dictionaries") != -1)
                    newType = this.ComputeNewTypeName("Dictionaries", "Dictionaries", "MedStaffDictionaries", typeName);
                if (typeName.IndexOf("Users") != -1)
                    newType = this.ComputeNewTypeName("Users", "Domain", "MedStaffNewDomain", typeName);
            }
            else if (typeName.IndexOf("Data") != -1)
            {
                // Example: MedStaff.Data.Employee becomes
                // MedStaff.Domain.Employee,MedStaffNewDomain; Users names are rewritten the same
                // way.
                newType = typeName.Replace("MedStaff.Data.", "MedStaff.Domain.") + ",MedStaffNewDomain";
            }
            else if (typeName.IndexOf("Dictionaries") != -1)
            {
                // Dictionary types keep their full name and only move to the MedStaffDictionaries
                // assembly.
                newType = typeName + ",MedStaffDictionaries";
            }
            else if (typeName.IndexOf("Users") != -1)
            {
                newType = typeName.Replace("MedStaff.Users.", "MedStaff.Domain.") + ",MedStaffNewDomain";
            }
            else if (typeName.IndexOf("Guid") != -1)
                return typeof(System.Guid);

            // Without a throwOnError argument Type.GetType returns null instead of throwing when
            // the rewritten name cannot be resolved.
            visType = Type.GetType(newType);

            return visType;
        }

        /// <summary>
        /// Keeps the text between the end of oldname and the first comma and rebuilds a List`1 name
        /// around it. For System.Collections.Generic.List`1[[MedStaff.Data.Employee, MedStaffData,
        /// ...]] and oldname Data, the cut is .Employee and the result is
        /// System.Collections.Generic.List`1[[MedStaff.Domain.Employee,MedStaffNewDomain]]. Returns
        /// an empty string when typeName is no List`1 name or lacks oldname.
        /// </summary>
        private string ComputeNewTypeName(string oldname, string newname, string newAssemblyName, string typeName)
        {
            string result = string.Empty;

            if (typeName.IndexOf("System.Collections.Generic.List`1") != -1)
            {
                string oldModuleName = oldname;
                string newModuleName = newname;
                if (typeName.IndexOf(oldModuleName) != -1)
                {
                    int begModuleName = typeName.IndexOf(oldModuleName) + oldModuleName.Length;
                    // The List`1 prefix holds no comma, so the first comma ends the element type's
                    // full name.
                    int endModuleName = typeName.IndexOf(",");
                    string moduleName = typeName.Substring(begModuleName, endModuleName - begModuleName);

                    result = "System.Collections.Generic.List`1[[MedStaff."
                        + newModuleName + moduleName 
                        + "," + newAssemblyName + "]]";
                }
            }

            return result;
        }
    }
}

namespace MedStaff.Serialization
{
    /// <summary>
    /// Implements the IMsDataAdapter binary methods as instance methods; the XML helpers and
    /// FindAndReplace are static.
    /// </summary>
    public class SystemAdapter:IMsDataAdapter
    {
        /// <summary>
        /// Replaces in place the first entry whose ID equals pin.ID and stops; with no match the
        /// list is left as it is.
        /// </summary>
        public static void FindAndReplace(List<MedStaff.Domain.Employee> hash, MedStaff.Domain.Employee pin, MedStaff.Domain.Employee with)
        {
            for (int i = 0; i < hash.Count; i++)
            {
                if (hash[i].ID == pin.ID)
                {
                    hash[i] = with;
                    return;
                }
            }
        }

        /// <summary>
        /// Obj is the default XML namespace for XmlSerializer and must match the one used when
        /// writing. list is set only on success; XmlSerializer reports malformed XML as
        /// InvalidOperationException, which reaches the second catch, so callers get a
        /// SerializationException either way.
        /// </summary>
        public static void ListXmlDeserialize<T>(ref List<T> list, string Obj, string fileName)
        {
            System.IO.Stream myFileStream = null;
            try
            {
                // Объявляем объект-сериализатор.
                XmlSerializer mySerializer = new XmlSerializer(typeof(List<T>), Obj);
                myFileStream = new FileStream(fileName, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                list = (List<T>)mySerializer.Deserialize(myFileStream);
                myFileStream.Close();
                myFileStream.Dispose();
            }
            catch (System.Runtime.Serialization.SerializationException e)
            {
                if (myFileStream != null)
                    myFileStream.Dispose();
                throw new System.Runtime.Serialization.SerializationException("Ошибка сериализации файла: " + fileName, e);
            }
            catch (Exception e)
            {
                if (myFileStream != null)
                    myFileStream.Dispose();
                throw new System.Runtime.Serialization.SerializationException("Непредвиденная ошибка работы с файлом: " + fileName, e);
            }
        }

        /// <summary>
        /// Unlike the file-name overload this one wraps no exceptions, and it closes the caller's
        /// stream after reading.
        /// </summary>
        public static void ListXmlDeserialize<T>(out List<T> list, string Obj, System.IO.Stream fStream)
        {
            // Объявляем объект-сериализатор.
            XmlSerializer mySerializer = new XmlSerializer(typeof(List<T>), Obj);
            list = (List<T>)mySerializer.Deserialize(fStream);
            fStream.Close();
        }

        /// <summary>
        /// Serializes once into memory to measure the size, then writes one file when that is at
        /// most 7 MiB, else consecutive ranges to numbered files. Example: 20 MiB and 100 items
        /// give listSize = 3 and bucket = 33; i runs 0 to 3, writing items 0–32, 33–65 and 66–98 to
        /// _1, _2 and _3, and item 99 to _4, because at i = 3 a full bucket would pass the end.
        /// </summary>
        public static void ListSplitXmlSerialize<T>(List<T> list, string Obj, string fileName)
        {
            object lockObject = new object();
            lock (lockObject)
            {
                MemoryStream memStream;

                XmlSerializer mySerializer = new XmlSerializer(typeof(List<T>), Obj);

                // колько занимает список, если его сериализовать
                memStream = new MemoryStream();
                mySerializer.Serialize((Stream)memStream, list);

                decimal listSize = Math.Ceiling((decimal)memStream.Length / (7 * 1024 * 1024));
                memStream.Close();

                if (listSize > 1)
                {
                    // перестраховка
                    decimal bucket = Math.Floor((decimal)list.Count / listSize);

                    for (int i = 0; i <= listSize; i++)
                    {
                        List<T> newList;
                        if ((decimal)(i + 1) * bucket > (decimal)(list.Count))
                            newList = list.GetRange(i * (int)bucket, (list.Count - i * (int)bucket));
                        else
                            newList = list.GetRange(i * (int)bucket, (int)bucket);

                        // Every occurrence of .xml in fileName is replaced, e.g. staff.xml becomes
                        // staff_1.xml.
                        ListXmlSerialize<T>(newList, Obj, fileName.Replace(".xml", "_" + (i + 1).ToString() + ".xml"));
                    }
                }
                else
                    ListXmlSerialize<T>(list, Obj, fileName);
            }
        }

        /// <summary>
        /// Same size check and split as ListSplitXmlSerialize, with 7 * mbyte * mbyte again meaning
        /// 7 MiB, but each part is written by ListXmlSerializeNoEncode.
        /// </summary>
        public static void ListSplitXmlSerializeNoEncode<T>(List<T> list, string Obj, string fileName)
        {
            int mbyte = 1024;
            object lockObject = new object();
            lock (lockObject)
            {
                MemoryStream memStream;

                XmlSerializer mySerializer = new XmlSerializer(typeof(List<T>), Obj);

                // колько занимает список, если его сериализовать
                memStream = new MemoryStream();
                mySerializer.Serialize((Stream)memStream, list);
                decimal listSize = Math.Ceiling((decimal)memStream.Length / (7 * mbyte * mbyte));
                memStream.Close();

                if (listSize > 1)
                {
                    // перестраховка
                    decimal bucket = Math.Floor((decimal)list.Count / listSize);

                    for (int i = 0; i <= listSize; i++)
                    {
                        List<T> newList;
                        if ((decimal)(i + 1) * bucket > (decimal)(list.Count))
                            newList = list.GetRange(i * (int)bucket, (list.Count - i * (int)bucket));
                        else
                            newList = list.GetRange(i * (int)bucket, (int)bucket);

                        ListXmlSerializeNoEncode<T>(newList, Obj, fileName.Replace(".xml", "_" + (i + 1).ToString() + ".xml"));
                    }
                }
                else
                    ListXmlSerializeNoEncode<T>(list, Obj, fileName);
            }
        }

        /// <summary>
        /// Produces the same file content as ListXmlSerialize.
        /// </summary>
        public static void ListXmlSerializeNoEncode<T>(List<T> list, string Obj, string fileName)
        {
            object lockObject = new object();
            lock (lockObject)
            {
                XmlSerializer mySerializer = new XmlSerializer(typeof(List<T>), Obj);
                // FileMode.Create overwrites an existing file of that name.
                Stream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Write);

                MemoryStream memStream = new MemoryStream();
                mySerializer.Serialize((Stream)memStream, list);
                memStream.Position = 0;
                StreamReader sr = new StreamReader(memStream);
                StreamWriter sw = new StreamWriter(fileStream);
                int iterCount = 1;
                while (!sr.EndOfStream)
                {
                    string currString = sr.ReadLine();
                    // The first output line is the XML declaration, so the second holds the root
                    // element; a version attribute is put before its default-namespace declaration
                    // xmlns=, which the xmlns:xsi and xmlns:xsd prefixes do not match. With no
                    // default namespace the line is copied unchanged.
                    if (iterCount == 2)
                        currString = currString.Replace("xmlns=\"", "version=\"" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + "\" xmlns=\"");

                    iterCount++;

                    sw.WriteLine(currString);
                }
                sw.Flush();
                sw.Close();
                sr.Close();
            }
        }

        /// <summary>
        /// Used by ListSplitXmlSerialize for the single file and for each part.
        /// </summary>
        public static void ListXmlSerialize<T>(List<T> list, string Obj, string fileName)
        {
            object lockObject = new object();
            lock (lockObject)
            {
                XmlSerializer mySerializer = new XmlSerializer(typeof(List<T>), Obj);
                Stream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Write);
          
                MemoryStream memStream = new MemoryStream();
                mySerializer.Serialize((Stream)memStream, list);
                memStream.Position = 0;
                StreamReader sr = new StreamReader(memStream);
                StreamWriter sw = new StreamWriter(fileStream);
                int iterCount = 1;
                while (!sr.EndOfStream)
                {
                    string currString = sr.ReadLine();
                    if (iterCount == 2)
                        currString = currString.Replace("xmlns=\"", "version=\"" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + "\" xmlns=\"");

                    iterCount++;

                    sw.WriteLine(currString);
                }
                sw.Flush();
                sw.Close();
                sr.Close();
            }
        }

        /// <summary>
        /// Writes the list with BinaryFormatter, overwriting fileName; any failure, including a
        /// non-serializable element type, comes back as SerializationException with the file name.
        /// </summary>
        public void ListBinarySerialize<T>(List<T> list, string fileName)
        {
            BinaryFormatter myFormatter = new BinaryFormatter();
            Stream myFileStream = null;

            object lockObject = new object();
            lock (lockObject)
            {
                try
                {
                    // Объявляем объект-сериализатор.
                    myFormatter = new BinaryFormatter();
                    myFileStream = new FileStream(fileName, FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Write);
                    myFormatter.Serialize(myFileStream, list);
                    myFileStream.Close();
                    myFileStream.Dispose();
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    if (myFileStream != null)
                        myFileStream.Dispose();
                    throw new System.Runtime.Serialization.SerializationException("Ошибка сериализации файла: " + fileName, e);
                }
                catch (Exception e)
                {
                    if (myFileStream != null)
                        myFileStream.Dispose();
                    throw new System.Runtime.Serialization.SerializationException("Непредвиденная ошибка работы с файлом: " + fileName, e);
                }
            }
        }

        /// <summary>
        /// Reads a file written by ListBinarySerialize. The binder remaps stored type names to the
        /// current assemblies, and the Simple assembly format drops version matching when loading
        /// them. If T differs from the type the binder yields, the failing cast is reported through
        /// the second catch.
        /// </summary>
        public void ListBinaryDeserialize<T>(out List<T> list, string fileName)
        {
            BinaryFormatter myNewFormatter = new BinaryFormatter();
            myNewFormatter.Binder = new CustomBinaryFormaterBinding();
            myNewFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            Stream myFileStream = null;

            // Открываем файл с сериализованным объектом.
            try
            {
                myFileStream = new FileStream(fileName, FileMode.Open,System.IO.FileAccess.Read,System.IO.FileShare.Read);
                list = (List<T>)myNewFormatter.Deserialize(myFileStream);
                myFileStream.Close();
                myFileStream.Dispose();
            }
            catch (System.Runtime.Serialization.SerializationException e)
            {
                if (myFileStream != null)
                    myFileStream.Dispose();
                throw new System.Runtime.Serialization.SerializationException("Ошибка сериализации файла: " + fileName, e);  
            }
            catch (Exception e)
            {
                if (myFileStream != null)
                    myFileStream.Dispose();
                throw new System.Runtime.Serialization.SerializationException("Непредвиденная ошибка работы с файлом: " + fileName, e);
            }
        }
    }
}
