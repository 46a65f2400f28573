using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 可从XML读取的对象；模版对象保存在文件中：根节点为类名，每个值一个子节点。
    /// </summary>
    public abstract class NORVAVANXmlObject
    {
        /// <summary>
        /// 模版文件路径。
        /// </summary>
        private string _FilePath;

        /// <summary>
        /// 
        /// </summary>
        protected NORVAVANXmlObject()
        {
        }

        /// <summary>
        /// 文件存在时读取其文档和值（不可读时Document为null）。
        /// </summary>
        protected NORVAVANXmlObject(string filePath)
        {
            _FilePath = filePath;
            if (File.Exists(filePath))
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(filePath);
                    Document = document;
                    LoadObjectFromXml(document);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 文件中的XML文档。
        /// </summary>
        public XmlDocument Document { get; private set; }

        /// <summary>
        /// 从文档读取对象的值；文档中没有这些值时返回false。
        /// </summary>
        public abstract bool LoadObjectFromXml(XmlDocument document);

        /// <summary>
        /// Writes name/value pairs under the root node named after the class; false on failure.
        /// </summary>
        protected bool Save(params object[] nameValues)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                XmlElement root = document.CreateElement(GetType().Name);
                document.AppendChild(root);
                for (int index = 0; index < nameValues.Length; index += 2)
                {
                    object value = nameValues[index + 1];
                    XmlElement element = document.CreateElement((string)nameValues[index]);
                    // "R" keeps every digit of a float, so it reads back unchanged.
                    element.InnerText = value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
                    root.AppendChild(element);
                }
                document.Save(_FilePath);
                Document = document;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The root node of this class in the document, or null.
        /// </summary>
        protected XmlNode GetRoot(XmlDocument document)
        {
            return document == null ? null : document.SelectSingleNode(GetType().Name);
        }

        /// <summary>
        /// 子节点的文本；没有该节点时抛出异常。
        /// </summary>
        protected static string GetText(XmlNode root, string name)
        {
            return root.SelectSingleNode(name).InnerText;
        }

        /// <summary>
        /// 
        /// </summary>
        protected static float GetSingle(XmlNode root, string name)
        {
            return float.Parse(GetText(root, name), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        protected static int GetInt32(XmlNode root, string name)
        {
            return int.Parse(GetText(root, name), CultureInfo.InvariantCulture);
        }
    }
}
