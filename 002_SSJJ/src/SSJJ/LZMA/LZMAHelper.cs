/*
 * Compresses a file to a file, and decompresses a file or a stream to a file, with the SevenZip
 * LZMA coder. The compressed layout is a 5-byte coder property header, then the original length as
 * 8 BitConverter bytes in machine byte order, then the encoded data. Both decompress overloads
 * read exactly that header before decoding. CodeProgress adapts the coder's ICodeProgress
 * callbacks to a plain delegate.
 */
using SevenZip;
using System;
using System.IO;
using System.Text;

namespace SSJJ.LZMA
{
    public class LZMAHelper
    {
        //压缩
        //参数:压缩输入路径,压缩输出路径,进度委托
        public static void Compress(string inpath, string outpath, ICodeProgress m_CodeProgress)
        {
            //压缩设置
            SevenZip.Compression.LZMA.Encoder coder = new SevenZip.Compression.LZMA.Encoder();
            //读压缩文件流
            FileStream inFS = new FileStream(inpath, FileMode.Open, FileAccess.Read);
            //写压缩文件流
            FileStream outFS = new FileStream(outpath, FileMode.Create);
            //得到压缩文件的格式信息并写入输出文件
            coder.WriteCoderProperties(outFS);
            //写入压缩文件的原始长度
            outFS.Write(BitConverter.GetBytes(inFS.Length), 0, 8);
            //压缩
            coder.Code(inFS, outFS, inFS.Length, -1, m_CodeProgress);
            outFS.Flush();
            outFS.Close();
            inFS.Close();
        }

        //解压缩
        //参数:解压缩输入路径,解压缩输出路径,进度委托
        public static void DeCompress(string inpath, string outpath, ICodeProgress m_CodeProgress)
        {
            //解压缩设置
            SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
            //读压缩文件流
            FileStream inFS = new FileStream(inpath, FileMode.Open, FileAccess.Read);
            //写解压缩文件流
            FileStream outFS = new FileStream(outpath, FileMode.Create);
            //读取压缩格式信息
            int propertiesLength = 5;
            // Five bytes matches what WriteCoderProperties writes for LZMA: one byte of lc/lp/pb
            // settings and four of dictionary size.
            byte[] properties = new byte[propertiesLength];
            inFS.Read(properties, 0, properties.Length);
            //读取压缩之前的文件大小信息
            byte[] fileLengthBytes = new byte[8];
            inFS.Read(fileLengthBytes, 0, 8);
            // For example, a 1000-byte source gets a 13-byte header (5 + 8) ahead of its encoded
            // data, and this value reads back as 1000.
            long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
            //解压缩问题,SevenZip中有该问题的记录.
            coder.SetDecoderProperties(properties);
            // The input size passed is the whole file length, header included; fileLength as the
            // output size tells the decoder where to stop.
            coder.Code(inFS, outFS, inFS.Length, fileLength, m_CodeProgress);
            outFS.Flush();
            outFS.Close();
            inFS.Close();
        }

        /// <summary>
        /// /byte[] 数组
        /// </summary>
        public static void DeCompress(Stream inputFS, string outpath, ICodeProgress m_CodeProgress)
        {
            //解压缩设置
            SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
            //写解压缩文件流
            FileStream outFS = new FileStream(outpath, FileMode.Create);
            //读取压缩格式信息
            int propertiesLength = 5;
            // Reading starts at the stream's current position, so the stream must sit at the
            // property bytes.
            byte[] properties = new byte[propertiesLength];
            inputFS.Read(properties, 0, properties.Length);
            //读取压缩之前的文件大小信息
            byte[] fileLengthBytes = new byte[8];
            inputFS.Read(fileLengthBytes, 0, 8);
            long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
            //解压缩问题,SevenZip中有该问题的记录.
            coder.SetDecoderProperties(properties);
            // Uses inputFS.Length, so the stream must support Length, as seekable streams such as
            // MemoryStream do.
            coder.Code(inputFS, outFS, inputFS.Length, fileLength, m_CodeProgress);
            outFS.Flush();
            outFS.Close();
            // Closes the caller's stream, so it cannot be reused after this call.
            inputFS.Close();
        }

    }

    //进度委托
    public class CodeProgress : ICodeProgress
    {
        public delegate void ProgressDelegate(long fileSize, long processSize);
        
        public ProgressDelegate m_ProgressDelegate = null;
        public CodeProgress(ProgressDelegate del)
        {
            m_ProgressDelegate = del;
        }
        #region ICodeProgress 成员

        /// <summary>
        /// Empty, so only SetProgressPercent reaches the delegate.
        /// </summary>
        public void SetProgress(long inSize, long outSize)
        {
        }

        public void SetProgressPercent(long fileSize, long processSize)
        {
            // Runs without a null check, so constructing CodeProgress with a null delegate makes
            // this throw NullReferenceException.
            m_ProgressDelegate(fileSize, processSize);
        }

        #endregion
    }
}
