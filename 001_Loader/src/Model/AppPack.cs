/*
 * Serializable record of a downloadable package's name, byte size and target directory, plus a
 * readable size label derived from the byte count.
 */
using System;
using Loader;

namespace Loader.Model
{
    [Serializable]
    public class AppPack
    {
        public string name;
        public long size;
        public string download_dir;

        public string sizeString
        {
            get
            {
                // Whole megabytes from 1 MiB up, whole kilobytes from 1 KiB, tenths of a kilobyte
                // below that; e.g. 1,800,000 gives "2M" and 512 gives "0.5K".
                if (size >= 1 * 1024 * 1024) return (size / 1024f / 1024f).ToString("f0") + "M";
                else if (size >= 1 * 1024) return (size / 1024f).ToString("f0") + "K";
                else return (size / 1024f).ToString("f1") + "K";
            }
        }
    }
}
