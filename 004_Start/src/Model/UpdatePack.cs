/*
 * Describes one item to download: a zip pack, a loose file, or the whole app bundle. It builds the
 * remote URL and the local persistent path from a base URL, an optional download directory, a
 * subdirectory and a name. Each constructor sets up one of those three kinds, and bundle items
 * keep their URL in BundleDownloadUrl in place of the base URL.
 */
using System;
using System.IO;
using UnityEngine;
using Loader;
using Loader.Model;

namespace Start.Model
{
	public enum UpdateState { Splash, SplashFinish, CGOK, Idle, CheckUpdate, DoUpdate, Confirm, Fail, Done, Finish, JumpScene , JumpSceneDone}

	public class UpdatePack
	{
		public string Name;
		public string Directory;
		public string DownloadDir;
		public long Size;
		public long DownloaddedSize;
		public string BundleDownloadUrl;

		public string DownloadBaseUrl;
		public string DownloadWWWUrl
		{
			get
			{
				// The URL gets exactly one separator after the base. For example, base "B" with
				// DownloadDir "d", Directory "a" and Name "f" gives "B/d/a/f", and leaving out
				// DownloadDir gives "B/a/f".
				var url = DownloadBaseUrl;
				if (!url.EndsWith("/") && !url.EndsWith("\\"))
					url += "/";
				if (!string.IsNullOrEmpty(DownloadDir))
					url = url + DownloadDir + "/";
				url += FilePath;
				return url;
			}
		}

		public string FilePath
		{
			get
			{
				return string.IsNullOrEmpty(Directory) ? Name : Directory + "/" + Name;
			}
		}

		public string PersistentFilePath
		{
			get
			{
				var path = Application.persistentDataPath + "/" + FilePath;
				// The combined path is resolved and checked against the persistent data folder
				// with a trailing separator, so a name such as "../x" that resolves outside it
				// throws. The unresolved path is returned.
				var basePath = Path.GetFullPath(Application.persistentDataPath);
				if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
					basePath += Path.DirectorySeparatorChar;
				var fullPath = Path.GetFullPath(path);
				if (!fullPath.StartsWith(basePath, StringComparison.Ordinal))
					throw new InvalidOperationException("File path is outside the persistent data folder: " + FilePath);
				return path;
			}
		}

		public string SavePath;

		public bool IsZip = true;
		public bool IsBundle = false;
		public bool DownloadComplete = false;
		public HttpResult HttpResult = null;

		public UpdatePack(string downloadBaseUrl, bool isZip, AppPack pack)
		{
			DownloadBaseUrl = downloadBaseUrl;
			IsZip = isZip;
			Name = pack.name;
			DownloadDir = pack.download_dir;
			Directory = null;
			Size = pack.size;
		}

		public UpdatePack(string downloadUrl, string downloadDir, string path, bool isZip, string name, long size)
		{
			DownloadBaseUrl = downloadUrl;
			DownloadDir = downloadDir;
			Directory = path;
			IsZip = isZip;
			Name = name;
			Size = size;
		}

		public UpdatePack(string bundleDownloadUrl, long size)
		{
			// The bundle is a single non-zip download; Name, Directory and DownloadBaseUrl stay
			// unset.
			BundleDownloadUrl = bundleDownloadUrl;
			IsBundle = true;
			IsZip = false;
			Size = size;
		}
	}
}
