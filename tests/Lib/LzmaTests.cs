/*
 * Round-trips the numbers 0 to 4999, joined by commas, through LZMAHelper's file-to-file Compress
 * and DeCompress in a fresh temp folder. It checks the packed header's length field, that the file
 * shrank and that the bytes come back unchanged; the folder is removed in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using SSJJ.LZMA;
using Xunit;

namespace Tests.Lib
{
    /// <summary>
    /// LZMA data packed and unpacked through SSJJ.LZMA.LZMAHelper (its coder: SevenZip.Compression.LZMA).
    /// </summary>
    public class LzmaTests
    {
        [Fact]
        public void PacksAndUnpacksAFileThroughLzmaHelper()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lzma_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Highly repetitive text, so the packed file is reliably smaller than the source.
                byte[] data = Encoding.UTF8.GetBytes(string.Join(",", Enumerable.Range(0, 5000)));
                string source = Path.Combine(dir, "source.bin"), packed = Path.Combine(dir, "packed.lzma"), unpacked = Path.Combine(dir, "unpacked.bin");
                File.WriteAllBytes(source, data);

                LZMAHelper.Compress(source, packed, null);
                byte[] file = File.ReadAllBytes(packed);
                // 5 property bytes, the 8-byte original length, then the packed stream.
                Assert.Equal(data.Length, BitConverter.ToInt64(file, 5));
                Assert.True(file.Length < data.Length);

                LZMAHelper.DeCompress(packed, unpacked, null);
                Assert.Equal(data, File.ReadAllBytes(unpacked));
            }
            finally
            {
                // Recursive, so all three files go with the folder.
                Directory.Delete(dir, true);
            }
        }
    }
}
