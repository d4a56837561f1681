using System.IO;
using System.Text;

namespace SSJJ.Util
{
    public static class FileEx
    {
        /// <summary>Writes the text as UTF-8, making the folder when it is missing.</summary>
        public static void SaveText(string text, string path)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            File.WriteAllText(path, text, new UTF8Encoding(false));
        }
    }
}
