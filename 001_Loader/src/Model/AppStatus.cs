/*
 * Version-check reply from the server, with derived properties that turn its code and server lists
 * into an update decision, a file count, a byte total and a readable size.
 */
using UnityEngine;

namespace Loader.Model
{
    [System.Serializable]
    public class AppStatus
    {
        // ver_control_url?os=ios/android&bundle_ver=XXXX&app_ver=XXXX&compatible_ver=XXXX&_=nonce
        public int code;
        public string msg;
        public string ver;
        public long bundle_size;
        public string download_url;
        public string server;
        public string wd_server;
        public string stat_server;
        public AppPack[] packs;
        public AppFile[] files;
        public Server[] servers;
        public Product[] products;
        public OnlineConfig[] online_configs;
        public Board[] boards;

        // 大更新
        public bool NeedBundleUpgrade {
            get {
                return code == 1;
            }
        }

        // 需要热更新
        public bool NeedHotUpdate {
            // Apart from code 2, a server list that is non-empty and differs from the loaded
            // config also forces an update; when no config is loaded, these checks are skipped.
            get {
                // 服务器认为客户端不需更新
                if (code == 2) return true;

                // 上面一层没处理到，可能是服务器变更，又没发bundle
                if (!string.IsNullOrEmpty(server) && ConfigManager.ConfigFile != null && server != ConfigManager.ConfigFile.ServerList) return true;
                if (!string.IsNullOrEmpty(wd_server) && ConfigManager.ConfigFile != null && wd_server != ConfigManager.ConfigFile.WDServerList) return true;
                if (!string.IsNullOrEmpty(stat_server) && ConfigManager.ConfigFile != null && stat_server != ConfigManager.ConfigFile.StatServerList) return true;

                // 需要资源下载
                return false;
            }
        }

        // 更新文件数量
        public int DownloadCount {
            get {
                // 大更新方式
                if (code == 1)
                    return 1;

                // 增量方式
                if (code == 2)
                {
                    // Counts every pack and file entry, with null arrays counting as none; for
                    // example, 3 packs and 2 files give 5.
                    int count = 0;
                    if (packs != null)
                        count += packs.Length;
                    if (files != null)
                        count += files.Length;
                    return count;
                }

                return 0;
            }
        }

        // 更新文件大小
        public long DownloadSize {
            get {
                // 大更新方式
                if (code == 1)
                    return bundle_size;

                // 增量方式
                if (code == 2)
                {
                    // Adds up the size of every pack and file entry, treating null arrays as
                    // empty.
                    long size = 0;
                    if (packs != null)
                        foreach (var item in packs)
                            size += item.size;
                    if (files != null)
                        foreach (var item in files)
                            size += item.size;
                    return size;
                }

                return 0;
            }
        }

        // 大小字符串描述
        public string BundleSizeString {
            get {
                // For example, 3,000,000 bytes is 2.86 MB and shows as 3M, 2,048 bytes shows as
                // 2K, and 512 bytes shows as 0.5K with one decimal.
                if (bundle_size >= 1048576)
                    return (bundle_size / 1024.0f / 1024.0f).ToString("f0") + "M";
                else if (bundle_size >= 1024)
                    return (bundle_size / 1024.0f).ToString("f0") + "K";
                else
                    return (bundle_size / 1024.0f).ToString("f1") + "K";
            }
        }
    }
}
