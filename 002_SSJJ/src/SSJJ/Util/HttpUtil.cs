/*
 * Static front end that builds an HttpResult from call arguments and runs an HttpThread on a new
 * dedicated thread. Request and Download therefore return immediately, and their callbacks run off
 * the caller's thread. Download always takes the resumable path. The other members are string
 * helpers: a lowercase-hex MD5 digest, a percent-encoding pair that converts every UTF-8 byte to
 * or from %xx form, and Sign, which hashes sorted parameters plus a key through that MD5 helper.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using Loader.Model;
using System.Net;
using System.Threading;

namespace SSJJ.Util
{
    public class HttpUtil
    {
        //md5签名
        private static MD5 md5 = new MD5CryptoServiceProvider();
        /// <summary>
        /// HTTP请求
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="handler">请求完成时执行委托</param>
        /// <param name="args">请求完成时传递的回参</param>
        /// <param name="timeOut">超时时间，默认5秒</param>
        /// <param name="post">请求提交数据</param>
        /// <param name="requestAct">请求类委托</param>
        public static void Request(string url, HttpHandler handler = null, object args = null, int timeOut = 5 * 1000, string post = null, Action<HttpWebRequest> requestAct = null)
        {
            // A non-null post string is sent as UTF-8 bytes and makes the request a POST; null
            // keeps it a GET.
            Request(url, handler, args, timeOut, post != null ? Encoding.UTF8.GetBytes(post) : null, requestAct);
        }

        public static void Request(string url, HttpHandler handler, object args, int timeOut, byte[] post, Action<HttpWebRequest> requestAct)
        {
            HttpResult result = new HttpResult();
            result.Url = url;
            result.PostData = post;
            result.TimeOut = timeOut;
            result.Handler = handler;
            result.Args = args;
            var ht = new HttpThread(result);

            // Each call gets its own thread, so requestAct and handler both run on that worker
            // thread rather than on the caller's.
            Thread t = new Thread(delegate()
            {
                ht.Request(requestAct);
            });

            t.Start();
        }

        public static void Download(string url, HttpHandler progress, HttpHandler handler, object args = null, int timeOut = 10 * 1000, string savePath = null)
        {
            HttpResult result = new HttpResult();
            result.Url = url;
            result.TimeOut = timeOut;
            result.Progress = progress;
            result.Handler = handler;
            result.Args = args;
            result.SavePath = savePath;
            HttpThread ht = new HttpThread(result);

            // DownloadPlus resumes from whatever is already at savePath and raises progress after
            // each chunk of up to 1 MiB.
            Thread t = new Thread(ht.DownloadPlus);
            t.Start();
        }

        //MD5加密
        public static string MD5(string source)
        {
            // Hashes through the single static hasher shared by all calls. BitConverter yields
            // dash-separated uppercase pairs, which are joined and lowercased into 32 hex
            // characters.
            byte[] result = md5.ComputeHash(Encoding.UTF8.GetBytes(source));
            string md5Str = BitConverter.ToString(result);
            return md5Str.Replace("-", "").ToLower();
        }

        //URLencode
        public static string UrlEncode(string str)
        {
            // Input that starts with '%' is treated as already encoded and returned unchanged.
            if (str.StartsWith("%"))
                return str;

            StringBuilder builder = new StringBuilder();
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < bytes.Length; i++)
            {
                // Every byte is encoded, letters and digits included, as lowercase hex padded to
                // two digits. Byte 10 gives "a", which is padded to "0a"; the letter "A" (0x41)
                // becomes "%41".
                string hex = Convert.ToString(bytes[i], 16);
                if (hex.Length == 0)
                    hex = "00";
                else if (hex.Length == 1)
                    hex = "0" + hex;
                builder.Append("%" + hex);
            }
            return builder.ToString();
        }

        //URLdecode
        public static string UrlDecode(string str)
        {
            // Mirrors UrlEncode: only strings that start with '%' are decoded. Each piece between
            // '%' signs must parse as one hex byte, or Convert.ToByte throws.
            if (!str.StartsWith("%"))
                return str;

            string[] strs = str.Split(new[] { '%' });
            string string2 = "";
            System.Collections.ArrayList ar = new System.Collections.ArrayList();
            for (int i = 0; i < strs.Length; i++)
            {
                string hex = strs[i];
                // Splitting on the leading '%' yields an empty first piece, which is skipped here.
                if (hex.Length == 0)
                    continue;

                Byte strInt = Convert.ToByte(hex, 16);
                string string1 = Convert.ToString(strInt, 10);
                ar.Add(strInt);

                string2 += string1;
            }
            byte[] bt = (byte[])ar.ToArray(typeof(byte));  //返回包含此列表中所有元素的数组
            // The collected bytes are decoded as UTF-8, so multi-byte characters survive a round
            // trip through UrlEncode.
            return Encoding.UTF8.GetString(bt);
        }

        /// <summary>
        /// 根据提交的参数生成签名
        /// </summary>
        /// <param name="hashValue">参数</param>
        /// <param name="key">密钥</param>
        public static string Sign(Hashtable hashValue, string key = "SIGN_KEY_PLACEHOLDER")
        {
            // Keys are sorted with the default comparer and joined as key|value| pairs, then the
            // key is appended. For example, {b:2, a:1} hashes "a|1|b|2|" followed by the key.
            // Every key must be a string, or the foreach cast throws.
            ArrayList akeys = new ArrayList(hashValue.Keys);
            akeys.Sort();
            StringBuilder value = new StringBuilder();
            foreach (string k in akeys)
            {
                value.Append(k);
                value.Append("|");
                value.Append(hashValue[k]);
                value.Append("|");
            }
            value.Append(key);
            return MD5(value.ToString());
        }
    }
}
