using System.Collections.Generic;
using System.Xml;

namespace SSJJ.Data
{
    /// <summary>
    /// Reads the xml data tables: a root element whose child elements are the rows. A row's
    /// values are its attributes and its child elements (name → inner text). Rows are keyed 1, 2, 3…
    /// in file order, as the json tables are (JsonParser).
    /// </summary>
    public static class XMLParser
    {
        public static bool LoadIntMap(string fileName, out Dictionary<int, Dictionary<string, string>> map)
        {
            map = new Dictionary<int, Dictionary<string, string>>();
            var root = LoadRoot(fileName);
            if (root == null)
                return false;
            int key = 1;
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                map.Add(key++, ReadRow(node));
            }
            return true;
        }

        /// <summary>A one-object table: the root's attributes and child elements.</summary>
        public static bool LoadInstance(string fileName, out Dictionary<string, string> map)
        {
            map = null;
            var root = LoadRoot(fileName);
            if (root == null)
                return false;
            map = ReadRow(root);
            return true;
        }

        private static XmlElement LoadRoot(string fileName)
        {
            if (!fileName.EndsWith(".xml"))
                fileName += ".xml";
            string text = DataUtil.LoadFile(fileName);
            if (string.IsNullOrEmpty(text))
                return null;
            var doc = new XmlDocument();
            doc.LoadXml(text);
            return doc.DocumentElement;
        }

        private static Dictionary<string, string> ReadRow(XmlNode node)
        {
            var row = new Dictionary<string, string>();
            if (node.Attributes != null)
                foreach (XmlAttribute attribute in node.Attributes)
                    row[attribute.Name] = attribute.Value;
            foreach (XmlNode child in node.ChildNodes)
                if (child.NodeType == XmlNodeType.Element)
                    row[child.Name] = child.InnerText;
            return row;
        }
    }
}
