/*
 * Describes one update check. Most properties read through to AppManager.Status, each returning a
 * fallback when Status is null. SetUpdateInfo copies the download list out of Status: either a
 * single app bundle, or a list of packs plus loose files that are not yet present locally. The
 * counts and sizes it adds up drive the download. NeedHotUpdate decides whether a hot update
 * applies, choosing between the status flag and an older comparison of server addresses based on
 * the app's version string.
 */
using System.Collections;
using System.Collections.Generic;
using Loader;
using Loader.Model;
using UnityEngine;

namespace Start.Model
{
    public class UpdateInfo
    {
        public int WWWErrorCode;
        public string WWWErrorString;
        public int Code
        {
            get
            {
                // With no status yet, Code reads as 0, so StatusOK is true before any check has
                // run.
                return AppManager.Status != null ? AppManager.Status.code : 0;
            }
        }

        public bool StatusOK
        {
            get
            {
                return Code == 0;
            }
        }
        string message = null;
        public string Message
        {
            get
            {
                // A locally set message overrides the status message until SetUpdateInfo clears it
                // again.
                if (message != null)
                    return message;
                return AppManager.Status != null ? AppManager.Status.msg : null;
            }

            set
            {
                message = value;
            }
        }

        public AppVersion Version
        {
            get
            {
                // With no status, the version falls back to "0".
                return AppManager.Status != null ? new AppVersion(AppManager.Status.ver) : new AppVersion("0");
            }
        }

        public string Server
        {
            get
            {
                return AppManager.Status != null ? AppManager.Status.server : null;
            }
        }

        public string WDServer
        {
            get
            {
                return AppManager.Status != null ? AppManager.Status.wd_server : null;
            }
        }

        public string StatServer
        {
            get
            {
                return AppManager.Status != null ? AppManager.Status.stat_server : null;
            }
        }

        public bool Success
        {
            get
            {
                return WWWErrorCode == 0;
            }
        }

        public string DownloadUrl;
        public long BundleSize = 0;
        public bool Complete = false;

        public bool NeedBundleUpgrade
        {
            get
            {
                return AppManager.Status != null ? AppManager.Status.NeedBundleUpgrade : false;
            }
        }

        public int TotalCount
        {
            get
            {
                return AppManager.Status != null ? AppManager.Status.DownloadCount : 0;
            }
        }

        public long TotalSize
        {
            get
            {
                return AppManager.Status != null ? AppManager.Status.DownloadSize : 0;
            }
        }

        public int DownloadCount = 0;
        public long DownloadSize = 0;

        public UpdatePack Bundle = null;
        public string BundleName
        {
            get
            {
                // Without a bundle upgrade the fixed name is used. Otherwise the name is the last
                // URL segment, e.g. ".../pkg/game.apk" gives "game.apk", and DownloadUrl must
                // already be set.
                if (!NeedBundleUpgrade)
                    return "app.apk";
                else
                {
                    var index = DownloadUrl.LastIndexOf('/');
                    return DownloadUrl.Substring(index + 1);
                }
            }
        }
        public IList<UpdatePack> Packs = new List<UpdatePack>();

        public int CurrentPackIndex = 0;
        public UpdatePack CurrentPack
        {
            get
            {
                // CurrentPack is null once the index passes the last pack, which marks that the
                // pack list is used up.
                if (CurrentPackIndex >= Packs.Count)
                    return null;
                return Packs[CurrentPackIndex];
            }
        }

        /// <summary>
        /// AppManager.Status must be non-null here, because it is read without a check.
        /// </summary>
        public void SetUpdateInfo()
        {
            message = null;
            DownloadUrl = AppManager.Status.download_url;
            BundleSize = AppManager.Status.bundle_size;
            DownloadSize = 0;
            DownloadCount = 0;
            // Code 1 means the whole app bundle is downloaded as a single item. In that case Packs
            // is left as it was, and only Bundle and the totals are replaced.
            if (AppManager.Status.code == 1)
            {
                Bundle = new UpdatePack(DownloadUrl, BundleSize);
                DownloadCount = 1;
                DownloadSize = BundleSize;
            }
            else
            {
                Packs.Clear();
                if (AppManager.Status.packs != null)
                {
                    foreach (var ap in AppManager.Status.packs)
                    {
                        // Packs are zip archives. Each one adds one to the count and its size to
                        // the total, so three packs of 10, 20 and 30 bytes give a count of 3 and a
                        // size of 60.
                        var pack = new UpdatePack(DownloadUrl, true, ap);
                        Packs.Add(pack);
                        DownloadCount++;
                        DownloadSize += ap.size;
                    }
                }
                if (AppManager.Status.files != null)
                {
                    foreach (var f in AppManager.Status.files)
                    {
                        // A file is queued only if it is found in none of streaming assets,
                        // resources or persistent data.
                        if (!FileManager.StreamAssetFileExists(f.FullName) && !FileManager.ResourceAssetFileExist(f.FullName) && !FileManager.PersistentDataFileExist(f.FullName))
                        {
                            var pack = new UpdatePack(DownloadUrl, f.download_dir, f.dir, false, f.name, f.size);
                            Packs.Add(pack);
                            DownloadCount++;
                            DownloadSize += f.size;
                        }
                    }
                }
            }
        }

        public UpdateInfo(int wwwErrorCode = 0, string wwwErrorString = null, string con = null)
        {
            this.WWWErrorCode = wwwErrorCode;
            this.WWWErrorString = wwwErrorString;
        }

        /// <summary>
        /// The version string decides the path, and Status must be non-null. "2", "1.1", "1.0.1"
        /// and "1.2.0" pass, while "1", "1.0", "0.9" and "1.0.0" do not. Parts that do not parse
        /// count as 0.
        /// </summary>
        public bool NeedHotUpdate(ConfigFile config)
        {
            var pass = false;
            var appver = Application.version;
            var subs = appver.Split('.');
            if (subs.Length == 1 && int.TryParse(subs[0], out var x2) && x2 > 1)
            {
                pass = true;
            }
            if (subs.Length == 2)
            {
                int.TryParse(subs[0], out var ix);
                int.TryParse(subs[1], out var iy);
                if (ix >= 1 && iy >= 1)
                    pass = true;
            }
            if (subs.Length == 3)
            {
                int.TryParse(subs[0], out var ix2);
                int.TryParse(subs[1], out var iy2);
                int.TryParse(subs[2], out var iz2);
                if (ix2 >= 1) {
                    if (iy2 == 0 && iz2 > 0)
                        pass = true;
                    if (iy2 > 0)
                        pass = true;
                }
            }

            if (pass)
            {
                Debug.Log("new bundle hot update check");
                // Returns the status flag NeedHotUpdate as the result of this method.
                return AppManager.Status.NeedHotUpdate;
            }
            else
            {
                Debug.Log("old bundle hot update check");
                var code = AppManager.Status.code;
                var server = AppManager.Status.server;
                var wd = AppManager.Status.wd_server;
                var stat = AppManager.Status.stat_server;
                // On the older path, code 2, or any server, wd or stat address that differs from
                // the stored config value, means an update is needed. Empty addresses and a
                // missing config never trigger it.
                if (code == 2) return true;
                if (!string.IsNullOrEmpty(server) && ConfigManager.ConfigFile != null && server != ConfigManager.ConfigFile.GetConfigString("server")) return true;
                if (!string.IsNullOrEmpty(wd) && ConfigManager.ConfigFile != null && wd != ConfigManager.ConfigFile.GetConfigString("wd_server")) return true;
                if (!string.IsNullOrEmpty(stat) && ConfigManager.ConfigFile != null && stat != ConfigManager.ConfigFile.GetConfigString("stat_server")) return true;
                return false;
            }
        }
    }
}
