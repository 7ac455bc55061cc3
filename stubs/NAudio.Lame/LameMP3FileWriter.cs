// Stand-in for NAudio.Lame: the MP3 writer the parts use. It hands the encoding on to the LAME
// encoder it wraps, Debian's libmp3lame0 (libmp3lame.so.0), through LAME's C interface.
using System;
using System.IO;
using System.Runtime.InteropServices;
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
    /// Takes PCM audio (16-bit samples or IEEE floats) written to it and writes it as MP3 to the
    /// output stream; Flush encodes what is left and ends the MP3 stream.
    /// </summary>
    public class LameMP3FileWriter : Stream
    {
        private const string Lame = "libmp3lame.so.0";

        [DllImport(Lame)] private static extern IntPtr lame_init();
        [DllImport(Lame)] private static extern int lame_set_in_samplerate(IntPtr lame, int rate);
        [DllImport(Lame)] private static extern int lame_set_num_channels(IntPtr lame, int channels);
        [DllImport(Lame)] private static extern int lame_set_brate(IntPtr lame, int kbps);
        [DllImport(Lame)] private static extern int lame_init_params(IntPtr lame);
        [DllImport(Lame)] private static extern int lame_encode_buffer(IntPtr lame, short[] left, short[] right, int samples, byte[] mp3, int size);
        [DllImport(Lame)] private static extern int lame_encode_buffer_interleaved(IntPtr lame, short[] pcm, int samples, byte[] mp3, int size);
        [DllImport(Lame)] private static extern int lame_encode_buffer_ieee_float(IntPtr lame, float[] left, float[] right, int samples, byte[] mp3, int size);
        [DllImport(Lame)] private static extern int lame_encode_buffer_interleaved_ieee_float(IntPtr lame, float[] pcm, int samples, byte[] mp3, int size);
        [DllImport(Lame)] private static extern int lame_encode_flush(IntPtr lame, byte[] mp3, int size);
        [DllImport(Lame)] private static extern int lame_close(IntPtr lame);

        private readonly Stream output;
        private readonly WaveFormat format;
        private readonly MemoryStream pending = new MemoryStream();
        private IntPtr lame;

        /// <summary>
        /// The ID3 tag data is accepted but never written to the MP3 stream, unlike NAudio.Lame,
        /// which writes the tag.
        /// </summary>
        public LameMP3FileWriter(Stream outStream, WaveFormat format, int bitRate, ID3TagData id3)
        {
            if (outStream == null) throw new ArgumentNullException(nameof(outStream));
            if (format == null) throw new ArgumentNullException(nameof(format));
            if (!(format.Encoding == WaveFormatEncoding.Pcm && format.BitsPerSample == 16) && !(format.Encoding == WaveFormatEncoding.IeeeFloat && format.BitsPerSample == 32))
                throw new ArgumentException("Only 16-bit PCM or IEEE float input can be encoded.", nameof(format));
            output = outStream;
            this.format = format;
            lame = lame_init();
            lame_set_in_samplerate(lame, format.SampleRate);
            lame_set_num_channels(lame, format.Channels);
            lame_set_brate(lame, bitRate);
            if (lame_init_params(lame) < 0)
                throw new ArgumentException("LAME refused the format.", nameof(format));
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();

        /// <summary>Encodes the whole sample frames written; a part of a frame waits for the rest.</summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            pending.Write(buffer, offset, count);
            int frames = (int)(pending.Length / format.BlockAlign);
            if (frames == 0)
                return;
            byte[] input = pending.ToArray();
            int used = frames * format.BlockAlign;
            byte[] mp3 = new byte[frames * 5 / 4 + 7200];
            int written;
            if (format.Encoding == WaveFormatEncoding.Pcm)
            {
                var samples = new short[used / 2];
                Buffer.BlockCopy(input, 0, samples, 0, used);
                written = format.Channels == 1 ? lame_encode_buffer(lame, samples, samples, frames, mp3, mp3.Length) : lame_encode_buffer_interleaved(lame, samples, frames, mp3, mp3.Length);
            }
            else
            {
                var samples = new float[used / 4];
                Buffer.BlockCopy(input, 0, samples, 0, used);
                written = format.Channels == 1 ? lame_encode_buffer_ieee_float(lame, samples, samples, frames, mp3, mp3.Length) : lame_encode_buffer_interleaved_ieee_float(lame, samples, frames, mp3, mp3.Length);
            }
            if (written < 0)
                throw new IOException("LAME could not encode the audio (" + written + ").");
            output.Write(mp3, 0, written);
            pending.SetLength(0);
            pending.Write(input, used, input.Length - used);
        }

        /// <summary>Writes the frames LAME still holds: the MP3 stream ends here.</summary>
        public override void Flush()
        {
            if (lame == IntPtr.Zero)
                return;
            byte[] mp3 = new byte[7200];
            int written = lame_encode_flush(lame, mp3, mp3.Length);
            if (written > 0)
                output.Write(mp3, 0, written);
        }

        protected override void Dispose(bool disposing)
        {
            // Dispose never calls Flush, so the frames LAME still holds are lost unless Flush was
            // called first, unlike NAudio.Lame, whose writer flushes the encoder when it is
            // disposed.
            if (lame != IntPtr.Zero)
            {
                lame_close(lame);
                lame = IntPtr.Zero;
            }
            base.Dispose(disposing);
        }
    }
}
