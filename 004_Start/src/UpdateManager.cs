/*
 * Runs an in-app update in two phases over shared static state. CheckUpdate resets UpdateInfo,
 * DownloadInfo and the staged-file table, asks the loader for status, and copies the pack count
 * and total size into DownloadInfo. DoHotUpdate then downloads every pack into a staging folder
 * under persistentDataPath, extracts zip packs or copies plain packs into persistentDataPath, and
 * writes a new config.xml before reloading the config. HTTP callbacks find the active pack through
 * DownloadInfo.CurrentPack, which is why packs are downloaded one at a time. The progress and size
 * properties read the same state for display, and the bundle methods handle a whole-package
 * upgrade instead.
 */
using LitJson;
using Start.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Start
{
    public class UpdateManager
    {
        /// <summary>
        /// Staging subfolder under Application.persistentDataPath where packs and the Android
        /// package are saved before being applied or installed.
        /// </summary>
        public const string UpdateFileSaveDirectory = "UpdateFiles";

        public static Loader.Model.HttpResult CheckResult = null;
        /// <summary>
        /// Replaced at the start of every CheckUpdate; a Code of 1 switches the progress and size
        /// properties to a different calculation.
        /// </summary>
        public static UpdateInfo UpdateInfo = new UpdateInfo(0, null, null);
        public static DownloadInfo DownloadInfo = new DownloadInfo();
        private static WWW checkWWW;
        private static WWW downloadWWW;

        public static float CheckProgress
        {
            get
            {
                return checkWWW.progress;
            }
        }

        public static float DownloadSingleProgress
        {
            get
            {
                // When UpdateInfo.Code is 1 the per-pack ratio is not used and the value comes
                // from DownloadInfo.TotalProgress.
                if (UpdateInfo.Code == 1)
                    return DownloadInfo.TotalProgress;
                // Fraction of the current pack received, e.g. 512 of 2048 bytes gives 0.25; it is
                // 0 while no pack is active.
                return DownloadInfo.CurrentPack != null ? DownloadInfo.CurrentPack.DownloaddedSize * 1.0f / DownloadInfo.CurrentPack.Size : 0.0f;
            }
        }

        public static float DownloadTotalProgress
        {
            get
            {
                // With Code 1 this returns DownloadSingleProgress, which in that case is
                // DownloadInfo.TotalProgress, so both bars show the same value.
                if (UpdateInfo.Code == 1)
                    return DownloadSingleProgress;
                // Finished packs are already counted in DownloaddedSize by downloadPackHandler, so
                // the current pack's partial bytes are added only while it is incomplete;
                // otherwise they would be counted twice.
                long downloadedSize = DownloadInfo.DownloaddedSize;
                if (DownloadInfo.CurrentPack != null && !DownloadInfo.CurrentPack.DownloadComplete)
                    downloadedSize = downloadedSize + DownloadInfo.CurrentPack.DownloaddedSize;
                // Guards the division while TotalSize is still 0, e.g. before CheckUpdate has
                // filled it in.
                if (DownloadInfo.TotalSize == 0)
                    return 0f;
                var progress = downloadedSize * 1f / DownloadInfo.TotalSize;
                // Clamped because received bytes can exceed the announced total: 1,100,000 of
                // 1,000,000 would give 1.1.
                if (progress >= 1.0f)
                    return 1.0f;
                return progress;
            }
        }

        public static string DownloaddedSizeText
        {
            get
            {
                // With Code 1 only the running total is shown, which bundleProgress overwrites
                // directly.
                if (UpdateInfo.Code == 1)
                    return sizeString(DownloadInfo.DownloaddedSize);
                long downladedSize = DownloadInfo.DownloaddedSize;
                // Same rule as DownloadTotalProgress: add the current pack's bytes only while it
                // is still downloading.
                if (DownloadInfo.CurrentPack != null && !DownloadInfo.CurrentPack.DownloadComplete)
                    downladedSize = downladedSize + DownloadInfo.CurrentPack.DownloaddedSize;
                return sizeString(downladedSize);
            }
        }

        /// <summary>
        /// bytes to KB/MB text
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private static string sizeString(long size)
        {
            // The test is strictly greater, so 1,572,864 bytes gives "1.5M" while exactly
            // 1,048,576 gives "1024K".
            if (size > 1024 * 1024)
                return (size / 1024f / 1024f).ToString("0.0") + "M";
            return (size / 1024f).ToString("0") + "K";
        }

        private static void checkHandler(Loader.Model.HttpResult result)
        {
            CheckResult = result;
        }

        public static IEnumerator CheckUpdate(MonoBehaviour script)
        {
            // Fresh objects and a cleared staging table ensure nothing from an earlier run leaks
            // into this check or a later DoHotUpdate.
            UpdateInfo = new UpdateInfo(0, null, null);
            DownloadInfo = new DownloadInfo();
            downloadPacks.Clear();
            yield return script.StartCoroutine(Loader.AppManager.LoadStatus(true, true));
            // A failed status check is reported only through WWWErrorCode 1 and the text "failed";
            // callers inspect UpdateInfo after this coroutine ends.
            if (Loader.AppManager.CheckResult == Loader.AppManager.AppCheckResult.Failed)
            {
                UpdateInfo.WWWErrorCode = 1;
                UpdateInfo.WWWErrorString = "failed";
            }
            else
            {
                UpdateInfo.WWWErrorCode = 0;
                UpdateInfo.WWWErrorString = "";
                // SetUpdateInfo must run before DownloadCount and DownloadSize are read into
                // DownloadInfo.
                UpdateInfo.SetUpdateInfo();
                DownloadInfo.TotalCount = UpdateInfo.DownloadCount;
                DownloadInfo.TotalSize = UpdateInfo.DownloadSize;
            }
        }

        /// <summary>
        /// Maps a pack's download URL to its staged file path. It is filled when a download
        /// finishes and read by UnzipPack and CopyPack, which skip a pack that has no entry.
        /// </summary>
        private static Hashtable downloadPacks = new Hashtable();

  
        public static IEnumerator DoHotUpdate(MonoBehaviour script)
        {

            // Only the running counters are reset; the totals set by CheckUpdate are kept for the
            // progress bars.
            DownloadInfo.DownloaddedSize = 0;
            DownloadInfo.DownloaddedCount = 0;
            DownloadInfo.ErrorCode = 0;

            if (!Directory.Exists(Application.persistentDataPath + "/" + UpdateFileSaveDirectory))
                Directory.CreateDirectory(Application.persistentDataPath + "/" + UpdateFileSaveDirectory);

            // Packs download strictly in order. Once ErrorCode is set, each later DownloadPackNew
            // returns at once, so the remaining packs are skipped.
            foreach (UpdatePack pack in UpdateInfo.Packs)
            {
                yield return script.StartCoroutine(DownloadPackNew(pack));
            }

            // Clearing CurrentPack makes the progress properties fall back to DownloaddedSize
            // alone.
            DownloadInfo.CurrentPack = null;
            if (DownloadInfo.ErrorCode != 0)
            {
                // A download failure is reported, and the update stops before any pack is applied.
                Loader.AnalyzeManager.SendStatEvent(70);
                yield break;
            }
            Loader.AnalyzeManager.SendStatEvent(71);

            yield return null;

            // Packs are applied in list order, and both extraction and copy overwrite existing
            // files, so a later pack wins on a shared path. A failed pack does not stop the loop;
            // ErrorCode is checked only afterwards.
            foreach (UpdatePack pack in UpdateInfo.Packs)
            {
                if (pack.IsZip)
                {
                    yield return script.StartCoroutine(UnzipPack(pack.DownloadWWWUrl));
                }
                else
                {
                    yield return script.StartCoroutine(CopyPack(pack.DownloadWWWUrl, pack));
                }
            }

            if (DownloadInfo.ErrorCode != 0)
            {
                Loader.AnalyzeManager.SendStatEvent(72);
                yield break;
            }
            Loader.AnalyzeManager.SendStatEvent(73);

            // config.xml is written first, then the loader's persistent-file state is reset and
            // the config is reloaded, so the reload sees the new file.
            WriteConfigFile(UpdateInfo);
            Loader.FileManager.ResetPersistentDataFileExist("config.xml");
            Loader.FileManager.ResetPersistentDataFileExist("assembly");
            Loader.FileManager.ResetPersistentFileCache();
            yield return script.StartCoroutine(Loader.ConfigManager.LoadConfigFile(script));
        }

        /// <summary>
        /// Records the outcome of unzipPack and marks the update complete, whether it succeeded or
        /// failed.
        /// </summary>
        private static void endUnzip(int code, string message)
        {
            UpdateInfo.WWWErrorCode = code;
            UpdateInfo.Message = message;
            UpdateInfo.Complete = true;
        }

        /// <summary>
        /// unzip update files
        /// </summary>
        /// <returns></returns>
        private static void unzipPack()
        {
            // Resumes from CurrentPackIndex and skips non-zip packs. On a failure it returns with
            // the index still on the failing pack.
            while (UpdateInfo.CurrentPackIndex <= UpdateInfo.Packs.Count - 1)
            {
                UpdatePack pack = UpdateInfo.CurrentPack;
                if (!pack.IsZip)
                {
                    UpdateInfo.CurrentPackIndex++;
                    continue;
                }
                string path = pack.SavePath;
                try
                {
                    using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(path))
                    {
                        foreach (Ionic.Zip.ZipEntry en in zip.Entries)
                        {
                            if (en.IsDirectory)
                            {
                                // Directory entries are created explicitly under
                                // persistentDataPath; file entries are extracted there,
                                // overwriting existing files.
                                string dpath = Application.persistentDataPath + "/" + en.FileName;
                                if (!System.IO.Directory.Exists(dpath))
                                    System.IO.Directory.CreateDirectory(dpath);
                                continue;
                            }
                            en.Extract(Application.persistentDataPath, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                        }
                    }
                }
                catch (Exception e)
                {
                    DownloadInfo.ErrorCode = 2;
                    DownloadInfo.ErrorMessage = e.Message;
                    Debug.LogError("error while extract file" + path + " : " + e.Message);
                    endUnzip(-1, "更新包解压缩失败");
                    return;
                }
                // The archive is deleted only after all of its entries have been extracted.
                File.Delete(path);
                UpdateInfo.CurrentPackIndex++;
                
            }

            endUnzip(0, "");

        }
        public static IEnumerator DoBundleUpgrade()
        {
            // Hands the download URL to the platform to open; nothing happens when the URL is
            // empty.
            if (!string.IsNullOrEmpty(UpdateInfo.DownloadUrl))
                Application.OpenURL(UpdateInfo.DownloadUrl);
            yield break;
        }

        /// <summary>
        /// Bundle升级接新
        /// </summary>
        public static void DoBundleUpgradeAndroidNew() {
            if (!Directory.Exists(Application.persistentDataPath + "/" + UpdateFileSaveDirectory))
                Directory.CreateDirectory(Application.persistentDataPath + "/" + UpdateFileSaveDirectory);

            string path = Application.persistentDataPath + "/" + UpdateFileSaveDirectory + "/" + UpdateInfo.BundleName;

            // Without DownloadPlus in the loader, any existing file at the target is deleted so
            // the download starts from nothing; with it, the file is left in place.
            bool supportPlus = SupportDownloadPlus();
            if (!supportPlus)
            {
                Debug.Log("download plus not supported");
                if (File.Exists(path))
                    File.Delete(path);
            }
            else {
                Debug.Log("download plus supported");
            }
            // Returns before the download ends. Progress arrives through bundleProgress, and the
            // caller has to watch UpdateInfo.Bundle.DownloadComplete, which bundleHandler sets.
            Loader.HttpUtility.Download(UpdateInfo.DownloadUrl, bundleProgress, bundleHandler, null, 10000, path);
        }

        static void bundleProgress(Loader.Model.HttpResult result)
        {
            // ResponseLength replaces the previous value rather than being added, so it is the
            // running byte count.
            DownloadInfo.DownloaddedSize = result.ResponseLength;
            UpdateInfo.Bundle.DownloaddedSize = result.ResponseLength;
        }

        static void bundleHandler(Loader.Model.HttpResult result)
        {
            UpdateInfo.Bundle.HttpResult = result;
            UpdateInfo.Bundle.DownloadComplete = true;
        }

        // download bundle for android pkg
        public static IEnumerator DoBundleUpgradeAndroid()
        {
            // Holds the whole package in memory through WWW, writes it to app.apk in the staging
            // folder and asks the device to install it. If the request reports an error, the
            // method returns without touching any state.
            if (!Directory.Exists(Application.persistentDataPath + "/" + UpdateFileSaveDirectory))
                Directory.CreateDirectory(Application.persistentDataPath + "/" + UpdateFileSaveDirectory);

            downloadWWW = new WWW(UpdateInfo.DownloadUrl);

            yield return downloadWWW;

            if (!String.IsNullOrEmpty(downloadWWW.error))
            {

                yield break;
            }

            string path = Application.persistentDataPath + "/" + UpdateFileSaveDirectory + "/app.apk";


            if (File.Exists(path))
                File.Delete(path);

            FileStream fs = File.Create(path);

            fs.Write(downloadWWW.bytes, 0, downloadWWW.bytes.Length);
            fs.Close();

            downloadWWW.Dispose();

            Loader.DeviceManager.Device.InstallApk(path);

        }
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public static IEnumerator DownloadPack(UpdatePack pack)
        {
            // Older single-request download. It keeps the whole file in memory and records the
            // result the same way the callback path does.
            DownloadInfo.CurrentPack = pack;
            downloadWWW = new WWW(pack.DownloadWWWUrl);

            yield return downloadWWW;

            if (!String.IsNullOrEmpty(downloadWWW.error))
            {
                Debug.LogError("error while download file " + pack.DownloadWWWUrl + " : " + downloadWWW.error);
                DownloadInfo.ErrorCode = 1;
                DownloadInfo.ErrorMessage = downloadWWW.error;
                yield break;
            }

            // pack.FilePath may contain subfolders, so the parent directory is created before the
            // file is written.
            string path = Application.persistentDataPath + "/" + UpdateFileSaveDirectory + "/" + pack.FilePath;
            FileInfo fi = new FileInfo(path);
            if (!fi.Directory.Exists)
                fi.Directory.Create();
            if (File.Exists(path))
                File.Delete(path);

            FileStream fs = File.Create(path);

            fs.Write(downloadWWW.bytes, 0, downloadWWW.bytes.Length);
            fs.Close();

            Debug.Log("download file " + pack.DownloadWWWUrl + " success, save to " + path);
            // Registering the staged path here is what lets UnzipPack and CopyPack find the file
            // later.
            downloadPacks[pack.DownloadWWWUrl] = path;
            // Adds the pack's declared Size, not the number of bytes actually received.
            DownloadInfo.DownloaddedSize += pack.Size;
            DownloadInfo.DownloaddedCount++;
            
        }

        /// <summary>
        /// check whether support new download plus
        /// </summary>
        /// <returns></returns>
        public static bool SupportDownloadPlus()
        {

            // Returns true only if an assembly named "Loader" is loaded and contains the type
            // Loader.HttpThread with a public method named DownloadPlus; if any step is missing,
            // it returns false. The assemblies are scanned again on every call.
            Assembly loaderAssebmly = null;
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            for (int i = 0; i < assemblies.Length; i++)
            {
                Assembly item = assemblies[i];
                if (item.GetName().Name == "Loader")
                {
                    loaderAssebmly = item;
                    break;
                }
            }

            if (loaderAssebmly == null)
            {
                return false;
            }

            Type httpThead = loaderAssebmly.GetType("Loader.HttpThread");
            if (httpThead == null)
            {
                return false;
            }

            MethodInfo method = httpThead.GetMethod("DownloadPlus");
            if (method == null)
            {
                return false;
            }

            return true;

        }

        public static IEnumerator DownloadPackNew(UpdatePack pack)
        {
            // After an earlier pack has failed, this pack is not downloaded.
            if (DownloadInfo.ErrorCode != 0)
                yield break;
            DownloadInfo.CurrentPack = pack;
            // Resetting these fields makes the wait loop below wait for this download's result and
            // starts per-pack progress from zero.
            pack.HttpResult = null;
            pack.DownloaddedSize = 0;
            pack.DownloadComplete = false;
            string path = Application.persistentDataPath + "/" + UpdateFileSaveDirectory + "/" + pack.FilePath;

            // SavePath is read by downloadPackHandler to register the staged file and by unzipPack
            // to open the archive.
            pack.SavePath = path;

            FileInfo fi = new FileInfo(path);
            if (!fi.Directory.Exists)
                fi.Directory.Create();
            // use support plus download
            bool supportPlus = SupportDownloadPlus();
            if (!supportPlus) {
                Debug.Log("download plus not supported");
                if (File.Exists(path))
                    File.Delete(path);
            }
            else {
                Debug.Log("download plus supported");
            }
            // Download returns immediately, and its callbacks locate this pack through
            // DownloadInfo.CurrentPack.
            Loader.HttpUtility.Download(pack.DownloadWWWUrl, downloadPackProgress, downloadPackHandler, null, 100000, path);
            // Yielding a plain value waits one frame. The loop ends when downloadPackHandler
            // assigns HttpResult, which it does last, so all bookkeeping is done by then.
            while (pack.HttpResult == null)
                yield return 5;
            Debug.Log("download file " + pack.DownloadWWWUrl + " success, save to " + path);
        }

        static void downloadPackProgress(Loader.Model.HttpResult result) {
            DownloadInfo.CurrentPack.DownloaddedSize = result.ResponseLength;
        }

        static void downloadPackHandler(Loader.Model.HttpResult result) {
            // Runs on both success and failure: the path is registered and the size and count are
            // increased either way. A nonzero result.ErrorCode additionally sets
            // DownloadInfo.ErrorCode 1, which makes DoHotUpdate stop after the download loop.
            downloadPacks[DownloadInfo.CurrentPack.DownloadWWWUrl] = DownloadInfo.CurrentPack.SavePath;
            DownloadInfo.DownloaddedSize += result.ResponseLength;
            DownloadInfo.DownloaddedCount++;
            DownloadInfo.CurrentPack.DownloaddedSize = result.ResponseLength;
            DownloadInfo.CurrentPack.DownloadComplete = true;
            if (result.ErrorCode != 0) {
                Debug.LogError("error while download file " + DownloadInfo.CurrentPack.DownloadWWWUrl + " : " + result.ErrorMessage);
                DownloadInfo.ErrorCode = 1;
                DownloadInfo.ErrorMessage = result.ErrorMessage;
            }
            // Assigned last because it releases the wait loop in DownloadPackNew.
            DownloadInfo.CurrentPack.HttpResult = result;

        }

        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static IEnumerator UnzipPack(string url)
        {
            // A URL with no staged entry is skipped without setting an error.
            string path = downloadPacks[url] as string;
            if (path == null)
                yield break;
            Ionic.Zip.ZipFile zip = null;
            try
            {
                FileInfo fi = new FileInfo(path);
                if (fi != null)
                {
                    // Before extracting, every *.tmp file anywhere below the parent of the
                    // archive's folder is deleted. For a pack saved directly in UpdateFiles, that
                    // parent is persistentDataPath itself.
                    Debug.Log("search tmp file for dir " + fi.Directory.Parent.FullName);
                    FileInfo[] tmpFiles = fi.Directory.Parent.GetFiles("*.tmp", SearchOption.AllDirectories);
                    int tmpCount = tmpFiles != null ? tmpFiles.Length : 0;
                    Debug.Log("find " + tmpCount + " tmp files");
                    foreach (FileInfo tmpFile in tmpFiles)
                        File.Delete(tmpFile.FullName);
                }

                zip = new Ionic.Zip.ZipFile(path);
                foreach (Ionic.Zip.ZipEntry en in zip.Entries)
                {
                    if (en.IsDirectory)
                    {
                        string dpath = Application.persistentDataPath + "/" + en.FileName;
                        if (!System.IO.Directory.Exists(dpath))
                            System.IO.Directory.CreateDirectory(dpath);
                        continue;
                    }
                    en.Extract(Application.persistentDataPath, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                }
                // The archive is disposed on success here and in the catch block on failure. It is
                // deleted only after a successful extraction, so a failed archive stays in
                // staging.
                zip.Dispose();
            }
            catch (Exception e)
            {
                if (zip != null)
                    zip.Dispose();
                // Error code 2 marks an apply-phase failure, as opposed to code 1 for a download
                // failure.
                DownloadInfo.ErrorCode = 2;
                DownloadInfo.ErrorMessage = e.Message;
                Debug.LogError("error while extract file" + path + " : " + e.Message);
                yield break;
            }
            File.Delete(path);

        }

        /// <summary>
        /// 复制文件到persistentPath
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        public static IEnumerator CopyPack(string url, UpdatePack pack)
        {
            string path = downloadPacks[url] as string;
            if (path == null)
                yield break;
            try
            {
                // The destination folder is created if needed, and an existing file at
                // PersistentFilePath is overwritten.
                FileInfo fi = new FileInfo(pack.PersistentFilePath);
                if (!fi.Directory.Exists)
                    fi.Directory.Create();
                File.Copy(path, pack.PersistentFilePath, true);
            }
            catch (Exception e)
            {
                DownloadInfo.ErrorCode = 2;
                DownloadInfo.ErrorMessage = e.Message;
                Debug.LogError("error while copy file" + path + " : " + e.Message);
                yield break;
            }
            // The staged copy is removed only after a successful copy.
            File.Delete(path);

        }

        /// <summary>
        /// 更新成功 写新的ConfigFile
        /// </summary>
        /// <param name="info"></param>
        public static void WriteConfigFile(UpdateInfo info)
        {
            // Starts from a clone of the current config, so fields the update does not set are
            // kept.
            Loader.Model.ConfigFile newFile = Loader.ConfigManager.ConfigFile.Clone();
            newFile.Version = info.Version;
            // Server addresses are replaced only when the update supplies a non-empty value;
            // Version is always replaced.
            if (!string.IsNullOrEmpty(info.Server))
                newFile.Server = info.Server;
            if (!string.IsNullOrEmpty(info.WDServer))
                newFile.WDServer = info.WDServer;
            if (!string.IsNullOrEmpty(info.StatServer))
                newFile.StatServer = info.StatServer;
            // LastUpdate uses local time.
            newFile.LastUpdate = DateTime.Now;
            // The old config.xml is deleted and a new file is written in its place.
            string path = Application.persistentDataPath + "/config.xml";
            if (File.Exists(path))
                File.Delete(path);
            var sw = File.CreateText(path);
            sw.Write(newFile.WriteToFileContent);
            sw.Close();
        }
    }
}
