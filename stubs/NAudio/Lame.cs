// Stand-in for NAudio.Lame (MP3 encoding through the native LAME library) and the WaveFormat it takes: the LAME library can't be loaded here, so no writer is made.
using System;
using System.IO;

namespace NAudio.Wave.WZT
{
    public class WaveFormat
    {
        public WaveFormat(int rate, int bits, int channels) { SampleRate = rate; BitsPerSample = bits; Channels = channels; }
        public int SampleRate { get; }
        public int BitsPerSample { get; }
        public int Channels { get; }
    }
}

namespace NAudio.Lame
{
    public enum LAMEPreset { V9 = 410, V8 = 420, V7 = 430, V6 = 440, V5 = 450, V4 = 460, V3 = 470, V2 = 480, V1 = 490, V0 = 500 }

    public class LameMP3FileWriter : Stream
    {
        /// <summary>Opens the encoder; its native library (libmp3lame) is not available here, so this throws.</summary>
        public LameMP3FileWriter(Stream outStream, NAudio.Wave.WZT.WaveFormat format, LAMEPreset quality)
            => throw new DllNotFoundException("The LAME MP3 encoder (libmp3lame) can't be loaded: it is not available in this build.");

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => 0;
        public override long Position { get => 0; set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    }
}
