/*
 * Declares the coder interfaces: progress reporting by sizes or by percent, setting coder
 * properties by id, applying decoder properties from bytes, and writing properties to a stream.
 */
using System.IO;

namespace SevenZip {
    public interface ICodeProgress {
        void SetProgress(long inSize, long outSize);

        void SetProgressPercent(long fileSize, long processSize);
    }

    public interface ISetCoderProperties {
        void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
    }

    public interface ISetDecoderProperties {
        void SetDecoderProperties(byte[] properties);
    }

    public interface IWriteCoderProperties {
        void WriteCoderProperties(Stream outStream);
    }
}
