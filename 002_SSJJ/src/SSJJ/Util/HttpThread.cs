/*
 * Performs blocking HTTP requests and file downloads for one HttpResult and records the outcome in
 * its ErrorCode, ErrorMessage, BeginTime and EndTime before invoking its Handler. The error codes
 * are 0 for success, 1 for a non-OK status, 2 for a timeout, 3 for any other web error, 4 for any
 * other exception and 5 for a failure while streaming the body. Request reads the whole body as
 * UTF-8 text and finishes on the calling thread. Download and DownloadPlus only open the target
 * file and the response stream, start an asynchronous read and return. downloadAsync then chains
 * BeginRead callbacks, appending each chunk to the file and raising Progress, until the stream
 * ends or fails; DownloadPlus resumes a partial file by requesting a byte range that starts at its
 * current length.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using Loader.Model;
using UnityEngine;

namespace SSJJ.Util
{
    public class HttpThread
    {
        /// <summary>
        /// Carries both the inputs (Url, TimeOut, PostData, SavePath, callbacks) and the outputs,
        /// and this same object is what Handler and Progress receive.
        /// </summary>
        public HttpResult Result;
        /// <summary>
        /// This field and the three below are set by whichever method starts a download and read by
        /// every downloadAsync callback that continues it.
        /// </summary>
        private FileStream fileStream;
        private HttpWebResponse response;
        private Stream resStream;
        /// <summary>
        /// Reused for every read: downloadAsync writes its contents to the file before issuing the
        /// next read into it.
        /// </summary>
        private byte[] buffer;
        /// <summary>
        /// 1024 * 1024 = 1,048,576 bytes, the most any single read may return.
        /// </summary>
        private int bufferSize = 1024 * 1024; //1M

        public HttpThread(HttpResult result)
        {
            this.Result = result;
        }

        /// <summary>
        /// Runs entirely on the caller's thread, and Handler is invoked exactly once at the end
        /// whatever the outcome, because every exception is caught inside.
        /// </summary>
        public void Request(Action<HttpWebRequest> requestAct)
        {
            Result.BeginTime = DateTime.Now;

            try
            {
                HttpWebRequest request = WebRequest.Create(Result.Url) as HttpWebRequest;
                request.Timeout = Result.TimeOut;
                request.ReadWriteTimeout = (int)Result.TimeOut;

                // Runs before any body is written because HttpWebRequest rejects header changes
                // once the request stream has been obtained.
                if (requestAct != null)
                    requestAct(request);

                // Any PostData, even an empty array, turns the request into a POST with a matching
                // Content-Length; null leaves the default method.
                if (Result.PostData != null)
                {
                    request.Method = "POST";
                    request.ContentLength = Result.PostData.Length;
                    Stream stream = request.GetRequestStream();
                    stream.Write(Result.PostData, 0, Result.PostData.Length);
                    stream.Close();
                }

                // HttpWebRequest throws a WebException for error statuses such as 404, so the else
                // branch below only sees responses that did not throw but are not 200, such as
                // 204.
                response = request.GetResponse() as HttpWebResponse;

                if (response.StatusCode == HttpStatusCode.OK) //如果网址成功返回200
                {
                    Stream stream = response.GetResponseStream();
                    StreamReader sr = new StreamReader(stream, Encoding.UTF8);
                    // The body is always decoded as UTF-8, whatever charset the server declares.
                    Result.ResponseString = sr.ReadToEnd();
                    stream.Close();
                    response.Close();

                    Result.ErrorCode = 0;
                    Result.ErrorMessage = "success";
                }
                else
                {
                    Result.ErrorCode = 1;
                    Result.ErrorMessage = "faile : " + response.StatusCode;
                }
            }
            catch (WebException e)
            {
                // Timeouts get code 2; every other WebException status, including error HTTP
                // statuses, gets code 3.
                if (e.Status == WebExceptionStatus.Timeout)
                    Result.ErrorCode = 2;
                else
                    Result.ErrorCode = 3;
                Result.ErrorMessage = e.ToString();
            }
            catch (Exception e)
            {
                Result.ErrorCode = 4;
                Result.ErrorMessage = e.ToString();
            }

            // EndTime is stamped before Handler runs, so Handler can compute the elapsed time from
            // BeginTime.
            Result.EndTime = DateTime.Now;

            if (Result.Handler != null)
                Result.Handler(Result);
        }

        /// <summary>
        /// Always starts from an empty file at SavePath. Returning only means the transfer started;
        /// completion or failure arrives later through Handler from downloadAsync, unless an error
        /// occurs in this method first.
        /// </summary>
        public void Download()
        {
            Result.BeginTime = DateTime.Now;

            try
            {
                // A null or empty SavePath skips the delete and makes File.Create throw, which
                // ends in error code 4.
                if (!string.IsNullOrEmpty(Result.SavePath) && File.Exists(Result.SavePath))
                    File.Delete(Result.SavePath);

                fileStream = File.Create(Result.SavePath);

                HttpWebRequest request = WebRequest.Create(Result.Url) as HttpWebRequest;
                request.Timeout = Result.TimeOut;
                request.ReadWriteTimeout = (int)Result.TimeOut;
                response = request.GetResponse() as HttpWebResponse;

                if (response.StatusCode == HttpStatusCode.OK) //如果网址成功返回200
                {
                    // Counts from zero because the file was just created empty.
                    Result.ResponseLength = 0;
                    resStream = response.GetResponseStream();
                    buffer = new byte[bufferSize];
                    // The callback continues the read loop and is the one that eventually calls
                    // Handler.
                    resStream.BeginRead(buffer, 0, bufferSize, new AsyncCallback(downloadAsync), null);
                }
                else
                {
                    Result.ErrorCode = 1;
                    Result.ErrorMessage = "failed : " + response.StatusCode;
                    Result.EndTime = DateTime.Now;

                    if (Result.Handler != null)
                        Result.Handler(Result);
                }
            }
            catch (WebException e)
            {
                // Closing here leaves an empty file at SavePath.
                if (fileStream != null)
                    fileStream.Close();

                if (e.Status == WebExceptionStatus.Timeout)
                    Result.ErrorCode = 2;
                else
                    Result.ErrorCode = 3;
                Result.ErrorMessage = e.ToString();
                Result.EndTime = DateTime.Now;

                if (Result.Handler != null)
                    Result.Handler(Result);
            }
            catch (Exception e)
            {
                if (fileStream != null)
                    fileStream.Close();


                Result.ErrorCode = 4;
                Result.ErrorMessage = e.ToString();
                Result.EndTime = DateTime.Now;

                if (Result.Handler != null)
                    Result.Handler(Result);
            }
        }

        /// <summary>
        /// Resumable variant used by HttpUtil.Download: bytes already at SavePath are kept and only
        /// the rest is requested. For example, a 400-byte partial file produces a range request
        /// starting at byte 400.
        /// </summary>
        public void DownloadPlus()
        {
            Result.BeginTime = DateTime.Now;
    
            try
            {
                long length = 0;

                if (!string.IsNullOrEmpty(Result.SavePath) && File.Exists(Result.SavePath))
                {
                    FileInfo fileInfo = new FileInfo(Result.SavePath);
                    length = fileInfo.Length;
                    // OpenWrite starts at position 0 without truncating, so the seek to the end is
                    // needed to append rather than overwrite the existing bytes.
                    fileStream = File.OpenWrite(Result.SavePath);
                    fileStream.Seek(0, SeekOrigin.End);
                    Result.ResponseLength = fileInfo.Length;
                    Debug.Log("continue download file : " + Result.SavePath + ", size : " + length);
                }
                else
                {
                    fileStream = File.Create(Result.SavePath);
                    length = 0;
                    Debug.Log("new download file : " + Result.SavePath);
                }

                HttpWebRequest request = WebRequest.Create(Result.Url) as HttpWebRequest;
                request.Timeout = Result.TimeOut;
                request.ReadWriteTimeout = (int)Result.TimeOut;
                // Requests bytes from length to the end; with length 0 this asks for the whole
                // file.
                request.AddRange((int)length);
                response = request.GetResponse() as HttpWebResponse;

                // 206 PartialContent means the server honoured the range; 200 means it sent the
                // whole file instead.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.PartialContent) //如果网址成功返回200
                {
                    // The server ignored the range, so the existing bytes are discarded and the
                    // full body is written from offset 0.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        fileStream.SetLength(0);
                        length = 0;
                    }
                    Result.ResponseLength = length;
                    // response.ContentLength covers only this body, so adding the kept bytes gives
                    // the full file size. Example: 400 bytes on disk and a 206 body of 600 bytes
                    // give ContentLength 1000, with ResponseLength starting at 400.
                    Result.ContentLength = response.ContentLength + length;
                    resStream = response.GetResponseStream();
                    buffer = new byte[bufferSize];
                    resStream.BeginRead(buffer, 0, bufferSize, new AsyncCallback(downloadAsync), null);
                }
                else
                {
                    // 416 means the range starts at or past the end of the resource, which the
                    // code treats as the file already being complete.
                    if (response != null && response.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                    {
                        fileStream.Close();
                        response.Close();
                        Result.ErrorCode = 0;
                        Result.ErrorMessage = "success";
                        Result.EndTime = DateTime.Now;

                        if (Result.Handler != null)
                            Result.Handler(Result);
                        return;
                    }

                    fileStream.Close();

                    Result.ErrorCode = 1;
                    Result.ErrorMessage = "failed : " + response.StatusCode;
                    Result.EndTime = DateTime.Now;

                    if (Result.Handler != null)
                        Result.Handler(Result);
                }
            }
            catch (WebException e)
            {
                if (fileStream != null)
                    fileStream.Close();

                if (e.Status == WebExceptionStatus.Timeout)
                {
                    Result.ErrorCode = 2;
                    Result.ErrorMessage = e.ToString();

                }
                else if (e.Status == WebExceptionStatus.ProtocolError && e.ToString().Contains("(416)"))
                {
                    Result.ErrorCode = 0;
                    Result.ErrorMessage = "success";

                }
                else
                {
                    Result.ErrorCode = 3;
                    Result.ErrorMessage = e.ToString();

                }
                Result.EndTime = DateTime.Now;

                if (Result.Handler != null)
                    Result.Handler(Result);
            }
            catch (Exception e)
            {
                if (fileStream != null)
                    fileStream.Close();
                Result.ErrorCode = 4;
                Result.ErrorMessage = e.ToString();
                Result.EndTime = DateTime.Now;

                if (Result.Handler != null)
                    Result.Handler(Result);
            }
        }

        /// <summary>
        /// Completion callback for each BeginRead that reissues itself until the stream is
        /// exhausted, so only the final call closes the streams and invokes Handler.
        /// </summary>
        private void downloadAsync(IAsyncResult ar)
        {
            try
            {
                //读取文件流的响应
                int responseBytes = resStream.EndRead(ar);
                // EndRead returns 0 only at the end of the response body; any positive count is a
                // chunk to append.
                if (responseBytes > 0)
                {
                    Result.ResponseLength += responseBytes;
                    //还有未接收完的数据 ，写入文件流
                    fileStream.Write(buffer, 0, responseBytes);
                    // Flushing each chunk keeps the file length on disk equal to the bytes
                    // received, and that length is the resume point DownloadPlus uses on a later
                    // call.
                    fileStream.Flush();
                    // The next read starts only after the chunk is written because it refills the
                    // same buffer. Progress therefore runs while that next read may already be in
                    // flight.
                    resStream.BeginRead(buffer, 0, bufferSize, new AsyncCallback(downloadAsync), null); //未接受完成时继续接收数据
                    if (Result.Progress != null)
                        Result.Progress(Result);
                }
                else
                {
                    //已接收完成
                    fileStream.Close();
                    resStream.Close();
                    response.Close();
                    Result.ErrorCode = 0;
                    Result.ErrorMessage = "success";
                    Result.EndTime = DateTime.Now;

                    if (Result.Handler != null)
                        Result.Handler(Result);
                }
            }
            catch (Exception e)
            {
                // Any read or write failure closes all three streams and reports code 5; the
                // partial file stays on disk, so a later DownloadPlus call resumes from it.
                fileStream.Close();
                resStream.Close();
                response.Close();

                Result.ErrorCode = 5;
                Result.ErrorMessage = e.ToString();
                Result.EndTime = DateTime.Now;

                if (Result.Handler != null)
                    Result.Handler(Result);
            }
        }
    }
}
