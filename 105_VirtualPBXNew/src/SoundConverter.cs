/*
 * Re-encodes an in-memory WAV file as MP3 at 128 kbps and returns the MP3 bytes; no files are
 * touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NAudio;
using NAudio.Wave;
using System.IO;
using NAudio.Lame;
using System.IO.Compression;

namespace VirtualPBXNew
{
    public class SoundConverter
    {
        public static byte[] ConvertWavToMp3(byte[] wavFile)
        {
            using (var retMs = new MemoryStream())
            using (var ms = new MemoryStream(wavFile))
            using (var rdr = new WaveFileReader(ms))
            using (var wtr = new LameMP3FileWriter(retMs, rdr.WaveFormat, 128, null))
            {
                rdr.CopyTo(wtr);
                // Pushes buffered encoder output into retMs before ToArray copies it.
                wtr.Flush();
                return retMs.ToArray();
            }

        }
    }
}
