// Stand-in for NAudio.Lame: the MP3 writer the parts use. The LAME encoder it wraps is a native
// library that is not available here, so the writer refuses to start instead of writing a stream
// that is not MP3.
using System;
using System.IO;
using NAudio.Wave;

namespace NAudio.Lame
{
    /// <summary>ID3 tag values written at the start of the MP3 stream.</summary>
    public class ID3TagData
    {
        public string Title { get; set; }
        public string Artist { get; set; }
        public string Album { get; set; }
        public string Year { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// Takes PCM audio written to it and writes it as MP3 to the output stream. Encoding needs the
    /// native LAME encoder; without it construction fails with <see cref="NotSupportedException"/>.
    /// </summary>
    public class LameMP3FileWriter : Stream
    {
        public LameMP3FileWriter(Stream outStream, WaveFormat format, int bitRate, ID3TagData id3)
        {
            if (outStream == null) throw new ArgumentNullException(nameof(outStream));
            if (format == null) throw new ArgumentNullException(nameof(format));
            if (format.Encoding != WaveFormatEncoding.Pcm && format.Encoding != WaveFormatEncoding.IeeeFloat)
                throw new ArgumentException("Only PCM or IEEE float input can be encoded.", nameof(format));
            throw new NotSupportedException("MP3 encoding needs the native LAME encoder, which is not installed.");
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    }
}
