// Replacement for the zlib.net library (namespace zlib), which no registry here serves. Only what
// bravaRen.zlibManager calls; the zlib format work is handed on to DotNetZip's Ionic.Zlib.ZlibStream.
using System;
using System.IO;
using Ionic.Zlib;

namespace zlib
{
    public static class zlibConst
    {
        public const int Z_DEFAULT_COMPRESSION = -1;
    }

    /// <summary>
    /// Writes into the given stream: inflating what is written to it (no level), or deflating it
    /// at the given level. finish() writes out the rest and the trailer.
    /// </summary>
    public class ZOutputStream : Stream
    {
        private readonly ZlibStream zlibStream;
        private bool finished;

        public ZOutputStream(Stream output)
        {
            zlibStream = new ZlibStream(output, CompressionMode.Decompress, true);
        }

        public ZOutputStream(Stream output, int level)
        {
            var compressionLevel = level == zlibConst.Z_DEFAULT_COMPRESSION ? CompressionLevel.Default : (CompressionLevel)level;
            zlibStream = new ZlibStream(output, CompressionMode.Compress, compressionLevel, true);
        }

        public override void Write(byte[] buffer, int offset, int count) => zlibStream.Write(buffer, offset, count);

        public override void Flush() => zlibStream.Flush();

        public void finish()
        {
            if (finished)
                return;
            finished = true;
            zlibStream.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                finish();
            base.Dispose(disposing);
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => !finished;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
