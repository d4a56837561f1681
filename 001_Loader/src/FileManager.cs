using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Loader
{
	public class FileManager
	{
        /// <summary>
        /// Results are cached by name. Anything that writes or deletes persistent files must call
        /// ResetPersistentDataFileExist or ResetPersistentFileCache, or later lookups return stale
        /// answers.
        /// </summary>
        private static Hashtable filePathCache = new Hashtable();
        private static Hashtable persistentAssetExistsCache = new Hashtable();
		private static Hashtable streamAssetExistsCache = new Hashtable();
		private static Hashtable resourceAssetExistsCache = new Hashtable();

        //缓存值，避免重复申请内存
		private static string persistentDataPath = null;

        /// <summary>
        /// 获得在pc机上的绝对路径
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string PersistentFilePath(string name)
        {
            if(persistentDataPath == null)
                persistentDataPath = Application.persistentDataPath;
            return persistentDataPath + "/" + name;
        }

        /// <summary>
        /// 获得在pc机上的Www的绝对url路径
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string PersistentFileWWWPath(string name)
        {
            return "file://" + PersistentFilePath(name);
        }

        /// <summary>
        /// 获得stream的路径
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string StreamFilePath(string name)
        {
            return Application.streamingAssetsPath + "/" + name;
        }

        /// <summary>
        /// 获得stream的www路径
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string StreamFileWWWPath(string name)
        {
            string path = StreamFilePath(name);
            if (!path.StartsWith("jar"))
                path = "file://" + path;
            return path;
        }

		/// <summary>
		/// Resets the persistent file cache.
		/// </summary>
		public static void ResetPersistentFileCache()
		{
			persistentAssetExistsCache.Clear();
            filePathCache.Clear();
		}

		/// <summary>
		/// Determines whether the specified name file exists.
		/// </summary>
		/// <returns><c>true</c> if the specified name exists ; otherwise, <c>false</c>.</returns>
		/// <param name="name">Name.</param>
		public static bool FileExists(string name)
		{
			return StreamAssetFileExists(name) || PersistentDataFileExist(name);
		}

		/// <summary>
		/// Streamas the set exists.
		/// </summary>
		/// <returns><c>true</c>, if set exists was streamed, <c>false</c> otherwise.</returns>
		/// <param name="name">Name.</param>
		public static bool StreamAssetFileExists(string name)
		{
			if (streamAssetExistsCache.ContainsKey(name))
				return (bool)streamAssetExistsCache[name];
			return false;
		}

		public static bool ResourceAssetFileExist(string name)
		{
			if (resourceAssetExistsCache.ContainsKey(name))
				return (bool)resourceAssetExistsCache[name];
			return false;
		}

		/// <summary>
		/// Persistents the data file exist.
		/// </summary>
		/// <returns><c>true</c>, if data file exist was persistented, <c>false</c> otherwise.</returns>
		/// <param name="name">Name.</param>
		public static bool PersistentDataFileExist(string name)
		{
			if (persistentAssetExistsCache.ContainsKey(name))
				return (bool)persistentAssetExistsCache[name];

			string filepath = PersistentFilePath(name);
			bool exists = File.Exists(filepath);
			persistentAssetExistsCache[name] = exists;
			return exists;
		}

		public static void ResetPersistentDataFileExist(string name)
		{
			persistentAssetExistsCache.Remove(name);
            filePathCache.Remove(name);
		}

		/// <summary>
		/// Gets the file W w path.
		/// </summary>
		/// <returns>The file W w path.</returns>
		/// <param name="name">Name.</param>
		public static string GetFileWWWPath(string name)
        {
            if (filePathCache.Contains(name))
                return filePathCache[name] as string;
            string path = null;
            if (PersistentDataFileExist(name))
			{
                path = "file://" + PersistentFilePath(name);
                filePathCache[name] = path;
                return path;
			}
			
			if (StreamAssetFileExists(name))
			{
                path = StreamFileWWWPath(name);
                filePathCache[name] = path;
                return path;
			}
            filePathCache[name] = null;
            return null;
		}

        /// <summary>
        /// Loads the stream assets list file.
        /// </summary>
        /// <returns>The stream assets list file.</returns>
        public static IEnumerator LoadStreamAssetsListFile()
        {
            string file = StreamFileWWWPath("assets.txt");
            WWW www = new WWW(file);
            yield return www;
            
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError("error while loading stream asset list file : " + www.error);
                yield break;
            }
            MemoryStream ms = new MemoryStream(www.bytes);
            StreamReader reader = new StreamReader(ms, Encoding.UTF8);
            // Clears only after a successful load, so a failed load keeps the previous list. Each
            // line is one relative name, and an empty line becomes an empty key.
            streamAssetExistsCache.Clear();
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                streamAssetExistsCache[line] = true;
            }
            reader.Close();
            ms.Close();
            www.Dispose();
        }

        /// <summary>
        /// Loads the resource assets list file.
        /// </summary>
        /// <returns>The resource assets list file.</returns>
        public static IEnumerator LoadResourceAssetsListFile()
        {
            TextAsset asset = Resources.Load<TextAsset>("assets.txt");
            if (asset == null)
            {
                Debug.LogError("error while loading resource asset list file : assets.txt");            
                yield break;
            }
            MemoryStream ms = new MemoryStream(asset.bytes);
            StreamReader reader = new StreamReader(ms, Encoding.UTF8);

            resourceAssetExistsCache.Clear();
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                resourceAssetExistsCache[line] = true;
            }
            reader.Close();
            ms.Close();
        }

		public static void EmptyPersistentData()
		{
			string patchPath = Application.persistentDataPath;

			// Files are deleted first, then the directories. Deleting a parent recursively removes
			// its children, so the Exists check skips directories already gone. The existence
			// caches are reset afterwards.
			string[] files = Directory.GetFiles(patchPath, "*", SearchOption.AllDirectories);
			foreach (string file in files)
			{
				File.Delete(file);
			}

			string[] dirs = Directory.GetDirectories(patchPath, "*", SearchOption.AllDirectories);
			foreach (string dir in dirs)
			{
				if (Directory.Exists(dir))
					Directory.Delete(dir, true);
			}
			ResetPersistentFileCache();
		}

		/// <summary>
		/// Removes downloaded copies of files that the bundled list also contains, and resets each
		/// file's cache entry.
		/// </summary>
		public static void ClearPersistentDataInStream()
		{
			foreach (string file in streamAssetExistsCache.Keys)
			{
				if ((bool)streamAssetExistsCache[file])
					DeletePersistentFile(file);
			}
		}

		public static void ClearPersistentDataInResources()
		{
			foreach (string file in resourceAssetExistsCache.Keys)
			{
				if ((bool)resourceAssetExistsCache[file])
					DeletePersistentFile(file);
			}
		}

		public static void DeletePersistentFile(string file)
		{
			if (File.Exists(Application.persistentDataPath + "/"+file))
				File.Delete(Application.persistentDataPath + "/"+file);
			ResetPersistentDataFileExist(file);
		}

		public static void ClearUpdateFiles()
		{
			string dir = Application.persistentDataPath + "/UpdateFiles";
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		}
    }
}
