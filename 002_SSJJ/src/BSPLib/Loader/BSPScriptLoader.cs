/*
 * Splits ASCII script text into items, where each item is a name followed by a brace block,
 * reading one chunk that ends in '}' at a time. LoadFile and Load differ only in where the stream
 * comes from: both keep calling ReadScriptItem until it returns null. ParseScriptItem turns each
 * chunk into a named item with space-separated properties.
 */
using BSPLib.Model;
using System;
using System.IO;

namespace BSPLib.Loader
{
    public class BSPScriptLoader
    {
        public static BSPScript LoadFile(string file)
        {
            BSPScript script = new BSPScript();
            script.File = file;
            Stream stream = new FileStream(file, FileMode.Open);
            BSPScriptItem item = null;
            do
            {
                item = ReadScriptItem(stream);
                if(item!=null)
                    script.Items.Add(item);
            } while (item != null);
            stream.Close();
            return script;
        }

        public static BSPScript Load(Byte[] data)
        {
            BSPScript script = new BSPScript();
            Stream stream = new MemoryStream(data);
            BSPScriptItem item = null;
            do
            {
                item = ReadScriptItem(stream);
                if (item != null)
                    script.Items.Add(item);
            } while (item != null);
            stream.Close();
            return script;
        }

        public static BSPScriptItem ReadScriptItem(Stream stream)
        {
            // Scans forward from the current position for byte 125 ('}'), then seeks back and
            // reads the whole chunk including that brace. This leaves the stream just past the
            // brace for the next call. Text after the last '}' yields null.
            long p = stream.Position;
            long e = 0;
            while (stream.CanRead && stream.Position < stream.Length)
            {
                e = stream.Position;
                int value = stream.ReadByte();
                if (value == 125)
                {
                    byte[] data = new byte[e - p+1];
                    stream.Position = p;
                    stream.Read(data, 0, (int)(e - p + 1));
                    string content = System.Text.Encoding.ASCII.GetString(data);
                    return ParseScriptItem(content);
                }
            }
            return null;
        }

        public static BSPScriptItem ParseScriptItem(string content)
        {
            BSPScriptItem item = new BSPScriptItem();
            int k = content.IndexOf('{');
            int v = content.IndexOf('}');
            item.Name = content.Substring(0, k).Trim();
            item.Content = content.Substring(k + 1, v - k - 1).Trim();
            //属性
            string[] Ps = item.Content.Split('\n');
            foreach (string P in Ps)
            {
                string[] OR = P.Trim().Split(' ');
                if (OR.Length < 2)
                {
                    continue;
                }
                BSPScriptItemProperty property = new BSPScriptItemProperty();
                property.Name = OR[0].Trim();
                property.Content = OR[1].Trim();
                item.Properties.Add(property);
            }

            return item;
        }
    }
}
