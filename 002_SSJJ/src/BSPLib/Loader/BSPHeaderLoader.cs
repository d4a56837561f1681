/*
 * Reads the fixed-layout BSP header: a 4-character format string, an int version, and then 19
 * directory entries of two ints each, all in stream order.
 */
using System;
using BSPLib.Data;
using System.IO;

namespace BSPLib.Loader
{
    public class BSPHeaderLoader
    {
        public const int NumDirectory = 19;
        /// <summary>
        /// This flag is static and is overwritten by each Load call, so it reflects only the most
        /// recently read header.
        /// </summary>
        public static bool isUnityVerson = false;

        public static BSPData Load(Stream stream)
        {
            var map = new BSPData();
            map.Format = BSPStreamUtility.ReadString(stream, 4);
            map.Version = BSPStreamUtility.ReadInt(stream);
            isUnityVerson = (map.Version == 1 || map.Version == 2) ? true : false;
            for (int i = 0; i < NumDirectory; i++)
                map.Directories.Add(ReadDirectoryData(stream));

            return map;
        }

        public static BSPDirectoryData ReadDirectoryData(Stream stream)
        {
            var data = new BSPDirectoryData();
            data.Offset = BSPStreamUtility.ReadInt(stream);
            data.Length = BSPStreamUtility.ReadInt(stream);

            return data;
        }
    }
}
