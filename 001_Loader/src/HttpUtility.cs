/*
 * Static front end for the HTTP work. Each Request or Download call packs its arguments into a new
 * HttpResult, wraps it in an HttpThread and starts a new thread on it. The call therefore returns
 * at once, and results arrive only through the handler callbacks. Request sends a GET, or a POST
 * when body data is given, while Download always uses the resumable DownloadPlus path. The other
 * members are string helpers: an MD5 hex digest, a byte-wise percent encoder and decoder, and a
 * parameter signature built on the digest.
 */
using System.Collections;
using System.Threading;
using System.Text;
using System;
using System.Security.Cryptography;

using Loader.Model;

namespace Loader
{
    // HTTP请求和下载工具类
    public class HttpUtility
    {
        /// <summary>
        /// One hasher shared by all threads. MD5 below locks on it because a single hash object
        /// cannot serve two threads at once.
        /// </summary>
        private static MD5 md5 = new MD5CryptoServiceProvider();

        // request
        public static void Request(string url, Loader.Model.HttpHandler handler = null, object args = null, int timeOut = 5000, string post = null)
        {
            // A string body is sent as its UTF-8 bytes; a null post keeps the request a GET.
            Request(url, handler, args, timeOut, post != null ? Encoding.UTF8.GetBytes(post) : null);
        }

        // request
        public static void Request(string url, Loader.Model.HttpHandler handler, object args, int timeOut, byte[] post)
        {
            // 构造http result
            HttpResult result = new HttpResult();
            result.Url = url;
            result.PostData = post;
            result.TimeOut = timeOut;
            result.Handler = handler;
            result.Args = args;

            // 构造线程
            HttpThread obj = new HttpThread(result);
            // Starts a new dedicated thread for each call. The caller learns the outcome only
            // through handler.
            Thread thread = new Thread(obj.Request);
            thread.Start();
        }

        // download
        public static void Download(string url, Loader.Model.HttpHandler progress, Loader.Model.HttpHandler handler, object args = null, int timeOut = 10000, string savePath = null)
        {
            // 构造http result
            HttpResult result = new HttpResult();
            result.Url = url;
            result.TimeOut = timeOut;
            result.Progress = progress;
            result.Handler = handler;
            result.Args = args;
            result.SavePath = savePath;

            // 构造线程
            HttpThread obj = new HttpThread(result);
            // Downloads use DownloadPlus, so an existing file at savePath is resumed rather than
            // replaced.
            Thread thread = new Thread(obj.DownloadPlus);
            thread.Start();
        }

        public static string MD5(string source)
        {
            byte[] encrypted;
            lock (md5)
            {
                encrypted = md5.ComputeHash(Encoding.UTF8.GetBytes(source));
            }
            // BitConverter gives uppercase pairs joined by dashes, such as AB-01-FF. Removing the
            // dashes and lowering the case gives ab01ff, and a full digest comes out as 32 hex
            // characters.
            string result = BitConverter.ToString(encrypted);
            return result.Replace("-", "").ToLower();
        }

        // 编码URL
        public static string UrlEncode(string str)
        {
            // 兼容旧数据，有%认为已编码
            if (str.StartsWith("%")) return str;

            // Every UTF-8 byte is escaped, letters and digits included. For example, 'a' (0x61)
            // becomes %61 and 'é' (0xC3 0xA9) becomes %c3%a9, in lowercase hex padded to two
            // digits.
            StringBuilder sb = new StringBuilder();
            byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < byStr.Length; i++)
            {
                string hex2 = Convert.ToString(byStr[i], 16);
                if (hex2.Length == 0) hex2 = "00"; else if (hex2.Length == 1) hex2 = "0" + hex2;
                sb.Append("%" + hex2);
            }
            return sb.ToString();
        }

        // 解码URL
        public static string UrlDecode(string str)
        {
            // 兼容旧数据，没%认为已解码
            if (!str.StartsWith("%")) return str;

            // Splitting '%61%62' gives '', '61' and '62'; the empty first piece is skipped and the
            // rest are parsed as hex bytes, which decode to 'ab'. Any piece that is not a single
            // hex byte, such as '61x', makes ToByte throw.
            string[] strList = str.Split('%');
            ArrayList al = new ArrayList();
            for (int i = 0; i < strList.Length; i++)
            {
                string temp = strList[i];
                if (temp.Length == 0) continue;
                byte dec = System.Convert.ToByte(temp, 16);
                al.Add(dec);
            }

            byte[] by = (byte[])al.ToArray(typeof(byte));
            return System.Text.Encoding.UTF8.GetString(by);
        }

        public static string Sign(Hashtable hashValue, string key = "YOUR_SIGN_KEY")
        {
            // 获取参数名
            ArrayList keys = new ArrayList(hashValue.Keys);
            // Sorting the keys makes the signature independent of Hashtable order. Every key must
            // be a string, or the foreach cast throws. For example, {b=2, a=1} becomes a|1|b|2|
            // followed by key, and that string is hashed.
            keys.Sort();

            StringBuilder sb = new StringBuilder();
            foreach (string item in keys)
            {
                sb.Append(item);
                sb.Append("|");
                sb.Append(hashValue[item]);
                sb.Append("|");
            }
            sb.Append(key);
            return HttpUtility.MD5(sb.ToString());
        }
    }//Http类
}
