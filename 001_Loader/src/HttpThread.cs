/*
 * Runs one HTTP job described by a shared HttpResult: either a plain request whose body is read as
 * UTF-8 text, or a download that streams the body into Result.SavePath. A request finishes inside
 * Request. A download method only sends the request and starts the first read; downloadAsync then
 * loops on BeginRead until the body ends, and that loop makes the final call. The fileStream,
 * response, resStream and buffer fields carry the open download from the starting method to the
 * read callbacks, so an instance carries one job at a time. Error codes are 0 for success, 1 for
 * an unexpected status, 2 for a timeout, 3 for any other WebException, 4 for any other exception
 * before reading starts, and 5 for a failure inside the chunk loop.
 */
using System;
using System.Net;
using UnityEngine;
using System.IO;
using System.Text;

using Loader.Model;

namespace Loader
{
    // HTTP线程
    public class HttpThread
    {
        // http请求结果
        public HttpResult Result;

        /// <summary>
        /// Target file of a download. It is opened before the request is sent and written chunk by
        /// chunk in downloadAsync.
        /// </summary>
        private FileStream fileStream;
        private HttpWebResponse response;
        private Stream resStream;
        /// <summary>
        /// Reused for every chunk. Each BeginRead fills it, and downloadAsync writes out only the
        /// byte count that EndRead returns.
        /// </summary>
        private byte[] buffer;

        // 缓冲区大小
        private int bufferSize = 1024 * 1024;

        /// <summary>
        /// Keeps the caller's HttpResult object itself. The same object is filled in and passed to
        /// both Handler and Progress.
        /// </summary>
        public HttpThread(HttpResult result)
        {
            this.Result = result;
        }

        // HTTP请求
        public void Request()
        {
            // 开始时间
            Result.BeginTime = DateTime.Now;

            try
            {
                // 创建http对象
                HttpWebRequest http = WebRequest.Create(Result.Url) as HttpWebRequest;
                // TimeOut is in milliseconds. It limits both the wait for the response and each
                // read or write on the streams.
                http.Timeout = Result.TimeOut;
                http.ReadWriteTimeout = Result.TimeOut;

                // post数据
                if (Result.PostData != null)
                {
                    // Any non-null PostData, even an empty array, makes this a POST with a
                    // Content-Length header; null leaves the default GET.
                    http.Method = "POST";
                    http.ContentLength = Result.PostData.Length;

                    // The body must be fully written and the stream closed before GetResponse,
                    // because GetResponse is what completes the request.
                    Stream postStream = http.GetRequestStream();
                    postStream.Write(Result.PostData, 0, Result.PostData.Length);
                    postStream.Close();
                }

                // http请求
                response = http.GetResponse() as HttpWebResponse;

                // Only 200 counts as success here, so other 2xx replies such as 204 end with
                // ErrorCode 1.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // 字符串返回
                    Stream resStream = response.GetResponseStream();
                    // The body is always decoded as UTF-8, whatever charset the server declares.
                    StreamReader reader = new StreamReader(resStream, Encoding.UTF8);
                    Result.ResponseString = reader.ReadToEnd();

                    resStream.Close();
                    response.Close();

                    // 成功
                    Result.ErrorCode = 0;
                    Result.ErrorMessage = "success";
                }
                else
                {
                    // 状态码错误
                    Result.ErrorCode = 1;
                    Result.ErrorMessage = "faile : " + response.StatusCode;
                }
            }
            catch (WebException webEx)
			{
				// Code 2 marks a timeout. Every other WebException becomes code 3, including 4xx
				// and 5xx replies, which GetResponse throws as WebException.
				if (webEx.Status == WebExceptionStatus.Timeout)
					Result.ErrorCode = 2;
				else
					Result.ErrorCode = 3;

				// ErrorMessage gets the full exception text, stack trace included, not just the
				// message.
				Result.ErrorMessage = webEx.ToString();
            }
            catch (Exception e)
            {
                // 异常
                Result.ErrorCode = 4;
                Result.ErrorMessage = e.ToString();
            }

            // 结束时间
            Result.EndTime = DateTime.Now;

            // 出错、结束处理(主线程)
            if (Result.Handler != null)
                Result.Handler(Result);
        }

        // 不支持断点续传，已存在文件会被重新下载，保存异步实现。
        // 文件下载
        public void Download()
        {
            // 开始时间
            Result.BeginTime = DateTime.Now;

            try
            {
                // There is no resume here: an existing file is deleted and recreated empty before
                // the request is sent, and if the request then fails the emptied file remains.
                if (!string.IsNullOrEmpty(Result.SavePath) && File.Exists(Result.SavePath))
                    File.Delete(Result.SavePath);
                // A null or empty SavePath makes File.Create throw, which ends the job with
                // ErrorCode 4.
                fileStream = File.Create(Result.SavePath);

                // 创建http对象
                HttpWebRequest http = WebRequest.Create(Result.Url) as HttpWebRequest;
                http.Timeout = Result.TimeOut;
                http.ReadWriteTimeout = Result.TimeOut;

                response = http.GetResponse() as HttpWebResponse;

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // 当前长度
                    Result.ResponseLength = 0;

                    // 异步读取
                    resStream = response.GetResponseStream();
                    buffer = new byte[bufferSize];
                    // Download returns right after starting the first read. Progress reports,
                    // completion and the Handler call all come later from downloadAsync.
                    resStream.BeginRead(buffer, 0, bufferSize, downloadAsync, null);
                }
                else
                {
                    // 状态码错误
                    Result.ErrorCode = 1;
                    Result.ErrorMessage = "failed : " + response.StatusCode;

                    // 结束时间
                    Result.EndTime = DateTime.Now;

                    // 出错、结束处理(主线程)
                    if (Result.Handler != null)
                        Result.Handler(Result);
                }
            }
			catch(WebException webEx)
			{
				// Closing here releases the file created above when the request fails before any
				// reading starts.
				if (fileStream != null) fileStream.Close();
				if (webEx.Status == WebExceptionStatus.Timeout)
					Result.ErrorCode = 2;
				else
					Result.ErrorCode = 3;
				Result.ErrorMessage = webEx.ToString();

				// 结束时间
				Result.EndTime = DateTime.Now;

				// 出错、结束处理(主线程)
				if (Result.Handler != null)
					Result.Handler(Result);
			}
			catch (Exception e)
            {
                if (fileStream != null) fileStream.Close();

                // 异常
                Result.ErrorCode = 4;
                Result.ErrorMessage = e.ToString();

                // 结束时间
                Result.EndTime = DateTime.Now;

                // 出错、结束处理(主线程)
                if (Result.Handler != null)
                    Result.Handler(Result);
            }
        }

        // 文件下载，支持断点续传
        public void DownloadPlus()
        {
            // 开始时间
            Result.BeginTime = DateTime.Now;

            try
            {
                // Bytes already on disk. The value is both the start of the requested range and
                // the starting progress count.
                long fileLength = 0;

                // Append
                if (!string.IsNullOrEmpty(Result.SavePath) && File.Exists(Result.SavePath))
                {
                    // 文件存在，追加
                    FileInfo fileInfo = new FileInfo(Result.SavePath);
                    fileLength = fileInfo.Length;
                    // OpenWrite does not truncate, so seeking to the end makes later writes append
                    // after the saved bytes.
                    fileStream = File.OpenWrite(Result.SavePath);
                    fileStream.Seek(0, SeekOrigin.End);

                    Result.ResponseLength = fileInfo.Length;
                    UnityEngine.Debug.Log("continue download file : " + Result.SavePath + ", size : " + fileLength);
                }
                else
                {
                    // 新建文件
                    fileStream = File.Create(Result.SavePath);

                    fileLength = 0;
                    UnityEngine.Debug.Log("new download file : " + Result.SavePath);
                }

                // 创建http对象
                HttpWebRequest http = WebRequest.Create(Result.Url) as HttpWebRequest;
                http.Timeout = Result.TimeOut;
                http.ReadWriteTimeout = Result.TimeOut;
                // Asks the server for the bytes from fileLength onward; for example, 300 saved
                // bytes give Range: bytes=300-. With no file, fileLength is 0 and the whole body
                // is requested.
                http.AddRange((int)fileLength);

                response = http.GetResponse() as HttpWebResponse;

                // A 200 reply to a range request returns the whole body. Here the existing bytes
                // are dropped and the file is written from the start.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.PartialContent)
                {
                    // From here on, ResponseLength starts at the bytes kept, and ContentLength is
                    // the remaining body plus those bytes. For example, 300 bytes kept and a 206
                    // reply with Content-Length 700 start progress at 300 of 1000.
                    if (response.StatusCode == HttpStatusCode.OK && fileLength > 0)
                    {
                        // OpenWrite kept the old bytes and the seek left the position at their
                        // end, so both the truncation and the rewind are needed before rewriting
                        // from byte 0.
                        fileStream.SetLength(0);
                        fileStream.Seek(0, SeekOrigin.Begin);
                        // Resetting fileLength keeps the progress and total figures below from
                        // counting the bytes just dropped.
                        fileLength = 0;
                    }

                    // 当前长度
                    Result.ResponseLength = fileLength;

                    // 总长度
                    Result.ContentLength = response.ContentLength + fileLength;

                    // 异步读取
                    resStream = response.GetResponseStream();
                    buffer = new byte[bufferSize];
                    // As in Download, the method returns here and downloadAsync finishes the job.
                    resStream.BeginRead(buffer, 0, bufferSize, downloadAsync, null);
                }
                else
                {
                    // 416 Requested Range Not Satisfiable
                    if (response != null && response.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                    {
                        // A 416 means the requested range starts at or past the end of the
                        // resource. It is treated as an already complete file: success, with no
                        // bytes read.
                        fileStream.Close();
                        response.Close();

                        Result.ErrorCode = 0;
                        Result.ErrorMessage = "success";

                        // 结束时间
                        Result.EndTime = DateTime.Now;

                        // 成功(主线程)
                        if (Result.Handler != null)
                            Result.Handler(Result);

                        // Returning here skips the status-error handling below.
                        return;
                    }

                    fileStream.Close();

                    // 状态码错误
                    Result.ErrorCode = 1;
                    Result.ErrorMessage = "failed : " + response.StatusCode;

                    // 结束时间
                    Result.EndTime = DateTime.Now;

                    // 出错、结束处理(主线程)
                    if (Result.Handler != null)
                        Result.Handler(Result);
                }
            }
            catch (WebException webEx)
            {
                // Releases the file opened above whatever the exception, before the code is
                // chosen.
                if (fileStream != null) fileStream.Close();

                if (webEx.Status == WebExceptionStatus.Timeout)
                {
                    Result.ErrorCode = 2;
                    Result.ErrorMessage = webEx.ToString();
                }
                else if (webEx.Status == WebExceptionStatus.ProtocolError && webEx.ToString().Contains("(416)"))
                {
                    // HttpWebRequest reports a 416 reply by throwing a ProtocolError WebException.
                    // The status is found in the exception text and handled like the 416 branch
                    // above, as success.
                    Result.ErrorCode = 0;
                    Result.ErrorMessage = "success";
                }
                else
                {
                    Result.ErrorCode = 3;
                    Result.ErrorMessage = webEx.ToString();
                }

                // 结束时间
                Result.EndTime = DateTime.Now;

                // 出错、结束处理(主线程)
                if (Result.Handler != null)
                    Result.Handler(Result);
            }
            catch (Exception e)
            {
                if (fileStream != null) fileStream.Close();

                // 异常
                Result.ErrorCode = 4;
                Result.ErrorMessage = e.ToString();

                // 结束时间
                Result.EndTime = DateTime.Now;

                // 出错、结束处理(主线程)
                if (Result.Handler != null)
                    Result.Handler(Result);
            }
        }

        // 异步读取
        private void downloadAsync(IAsyncResult ar)
        {
            try
            {
                // EndRead returns 0 only when the body has ended, and that is the signal to finish
                // the job.
                int read = resStream.EndRead(ar);
                // For each chunk the steps are: count it, write it, flush it, start the next read,
                // then report progress. Because the read is started again before Progress runs, an
                // exception thrown by Progress lands in the catch below as code 5.
                if (read > 0)
                {
                    // 计数
                    Result.ResponseLength += read;

                    // 写入文件
                    fileStream.Write(buffer, 0, read);
                    // Flushing after each chunk puts every received chunk in the file, so an
                    // interrupted download leaves a file that DownloadPlus can resume from.
                    fileStream.Flush();

                    // 下一段
                    resStream.BeginRead(buffer, 0, bufferSize, downloadAsync, null);

                    // 进度处理(主线程)
                    if (Result.Progress != null)
                        Result.Progress(Result);
                }
                else
                {
                    // 资源释放
                    fileStream.Close();
                    // All three resources are released before Handler runs, so the file is
                    // complete and closed by the time the caller sees success.
                    resStream.Close();
                    response.Close();

                    // 结束时间
                    Result.EndTime = DateTime.Now;

                    // 成功
                    Result.ErrorCode = 0;
                    Result.ErrorMessage = "success";

                    // 成功(主线程)
                    if (Result.Handler != null)
                        Result.Handler(Result);
                }
            }
            catch (Exception e)
            {
                // 资源释放
                fileStream.Close();
                resStream.Close();
                response.Close();

                // 异常
                Result.ErrorCode = 5;
                // Code 5 separates failures in the chunk loop (a read, a write or a throwing
                // Progress) from failures while starting the request.
                Result.ErrorMessage = e.ToString();

                // 结束时间
                Result.EndTime = DateTime.Now;

                // 出错、结束处理(主线程)
                if (Result.Handler != null)
                    Result.Handler(Result);
            }
        }
    }//HttpThread类
}
