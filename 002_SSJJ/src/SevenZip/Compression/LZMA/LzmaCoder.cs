using System.IO;

namespace SevenZip.Compression.LZMA
{
    /// <summary>
    /// The LZMA coder that QUASATOR.LZMA.LZMAHelper calls. The coder itself comes from the SharpCompress
    /// package (SharpCompress.Compressors.LZMA); this gives it the SDK's calls: five property bytes,
    /// then a raw LZMA stream with no end marker (the caller stores the length).
    /// </summary>
    public class Encoder : IWriteCoderProperties
    {
        readonly SharpCompress.Compressors.LZMA.LzmaEncoderProperties properties =
            new SharpCompress.Compressors.LZMA.LzmaEncoderProperties(false);

        public void WriteCoderProperties(Stream outStream)
        {
            using (var lzma = new SharpCompress.Compressors.LZMA.LzmaStream(properties, false, new MemoryStream()))
                outStream.Write(lzma.Properties, 0, lzma.Properties.Length);
        }

        /// <summary>
        /// Packs inSize bytes of inStream (all of it when inSize is negative) into outStream, which is
        /// left open.
        /// </summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            long total = inSize < 0 ? long.MaxValue : inSize;
            long done = 0;
            long outStart = outStream.Position;
            byte[] buffer = new byte[1 << 16];
            using (var lzma = new SharpCompress.Compressors.LZMA.LzmaStream(properties, false, outStream))
            {
                while (done < total)
                {
                    int n = inStream.Read(buffer, 0, (int)System.Math.Min(buffer.Length, total - done));
                    if (n <= 0) break;
                    lzma.Write(buffer, 0, n);
                    done += n;
                    if (progress != null)
                    {
                        progress.SetProgress(done, outStream.Position - outStart);
                        progress.SetProgressPercent(inSize, done);
                    }
                }
            }
        }
    }

    public class Decoder : ISetDecoderProperties
    {
        readonly SharpCompress.Compressors.LZMA.Decoder decoder = new SharpCompress.Compressors.LZMA.Decoder();

        public void SetDecoderProperties(byte[] properties)
        {
            decoder.SetDecoderProperties(properties);
        }

        /// <summary>
        /// Unpacks outSize bytes from inStream into outStream.
        /// </summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            decoder.Code(inStream, outStream, inSize, outSize, progress == null ? null : new Progress(progress, outSize));
        }

        class Progress : SharpCompress.Compressors.LZMA.ICodeProgress
        {
            readonly ICodeProgress progress;
            readonly long fileSize;

            public Progress(ICodeProgress progress, long fileSize)
            {
                this.progress = progress;
                this.fileSize = fileSize;
            }

            public void SetProgress(long inSize, long outSize)
            {
                progress.SetProgress(inSize, outSize);
                progress.SetProgressPercent(fileSize, outSize);
            }
        }
    }
}
