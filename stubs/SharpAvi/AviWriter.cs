// Stand-in for the SharpAvi package, which no registry here serves: writes a real AVI file
// (RIFF 'AVI ') with one uncompressed video stream, one '00db' chunk per frame and, when
// EmitIndex1 is set, an idx1 index.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SharpAvi.Output
{
    public class AviWriter
    {
        // RIFF header, hdrl list, avih, strl list, strh, strf and the movi list header.
        const int HeaderSize = 12 + 12 + (8 + 56) + 12 + (8 + 56) + (8 + 40) + 12;
        const int MoviListStart = HeaderSize - 12;
        const uint AVIF_HASINDEX = 0x10;
        const uint AVIIF_KEYFRAME = 0x10;

        readonly FileStream _file;
        readonly BinaryWriter _out;
        AviVideoStream _stream;

        struct IndexEntry
        {
            public uint Flags;
            public uint Offset;
            public uint Length;
        }

        readonly List<IndexEntry> _index = new List<IndexEntry>();
        int _maxFrameSize;

        public int FramesPerSecond { get; set; }

        public bool EmitIndex1 { get; set; }

        public AviWriter(string fileName)
        {
            FramesPerSecond = 1;
            _file = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            _out = new BinaryWriter(_file, Encoding.ASCII);
            // The headers are written by Close, once the frame count is known.
            _file.Position = HeaderSize;
        }

        public AviVideoStream AddVideoStream(int width, int height, BitsPerPixel bitsPerPixel)
        {
            // Each call replaces the one stream this stub keeps, and Close writes only that
            // stream. SharpAvi's own writer keeps a list of streams and writes headers for each of
            // them.
            _stream = new AviVideoStream(this, width, height, bitsPerPixel);
            return _stream;
        }

        internal void WriteFrame(bool isKeyFrame, byte[] frameData, int startIndex, int count)
        {
            _index.Add(new IndexEntry
            {
                Flags = isKeyFrame ? AVIIF_KEYFRAME : 0,
                // idx1 offsets count from the 'movi' code.
                Offset = (uint)(_file.Position - (MoviListStart + 8)),
                Length = (uint)count
            });
            _maxFrameSize = Math.Max(_maxFrameSize, count);
            WriteCode("00db");
            _out.Write(count);
            _out.Write(frameData, startIndex, count);
            if (count % 2 == 1)
                _out.Write((byte)0);
        }

        /// <summary>
        /// This stub writes one RIFF 'AVI ' list with 32-bit sizes and at most an idx1 index.
        /// SharpAvi itself also writes OpenDML indexes and continues large files in further RIFF
        /// lists.
        /// </summary>
        public void Close()
        {
            long moviEnd = _file.Position;
            if (EmitIndex1)
            {
                WriteCode("idx1");
                _out.Write(_index.Count * 16);
                foreach (IndexEntry entry in _index)
                {
                    WriteCode("00db");
                    _out.Write(entry.Flags);
                    _out.Write(entry.Offset);
                    _out.Write(entry.Length);
                }
            }
            long fileEnd = _file.Position;

            int frames = _index.Count;
            int fps = Math.Max(1, FramesPerSecond);

            _file.Position = 0;
            WriteCode("RIFF");
            _out.Write((uint)(fileEnd - 8));
            WriteCode("AVI ");

            WriteCode("LIST");
            _out.Write(4 + (8 + 56) + 12 + (8 + 56) + (8 + 40));
            WriteCode("hdrl");

            WriteCode("avih");
            _out.Write(56);
            _out.Write(1000000 / fps);                       // microseconds per frame
            _out.Write(_maxFrameSize * fps);                 // max bytes per second
            _out.Write(0);                                   // padding granularity
            _out.Write(EmitIndex1 ? AVIF_HASINDEX : 0u);
            _out.Write(frames);
            _out.Write(0);                                   // initial frames
            _out.Write(1);                                   // streams
            _out.Write(_maxFrameSize);                       // suggested buffer size
            _out.Write(_stream.Width);
            _out.Write(_stream.Height);
            _out.Write(new byte[16]);                        // reserved

            WriteCode("LIST");
            _out.Write(4 + (8 + 56) + (8 + 40));
            WriteCode("strl");

            WriteCode("strh");
            _out.Write(56);
            WriteCode("vids");
            _out.Write(_stream.Codec.Value);                 // handler
            _out.Write(0);                                   // flags
            _out.Write((short)0);                            // priority
            _out.Write((short)0);                            // language
            _out.Write(0);                                   // initial frames
            _out.Write(1);                                   // scale
            _out.Write(fps);                                 // rate: fps frames per scale second
            _out.Write(0);                                   // start
            _out.Write(frames);                              // length
            _out.Write(_maxFrameSize);                       // suggested buffer size
            _out.Write(-1);                                  // quality: default
            _out.Write(0);                                   // sample size: varies
            _out.Write((short)0);                            // frame rectangle
            _out.Write((short)0);
            _out.Write((short)_stream.Width);
            _out.Write((short)_stream.Height);

            int bits = (int)_stream.BitsPerPixel;
            WriteCode("strf");
            _out.Write(40);
            _out.Write(40);                                  // BITMAPINFOHEADER size
            _out.Write(_stream.Width);
            _out.Write(_stream.Height);                      // positive: rows bottom-up
            _out.Write((short)1);                            // planes
            _out.Write((short)bits);
            _out.Write(_stream.Codec.Value);                 // compression
            _out.Write((_stream.Width * bits + 31) / 32 * 4 * _stream.Height);
            _out.Write(0);                                   // pixels per metre, x and y
            _out.Write(0);
            _out.Write(0);                                   // colours used and important
            _out.Write(0);

            WriteCode("LIST");
            _out.Write((uint)(moviEnd - (MoviListStart + 8) + 4));
            WriteCode("movi");

            _out.Close();
        }

        void WriteCode(string code)
        {
            _out.Write(new FourCC(code).Value);
        }
    }

    public class AviVideoStream
    {
        readonly AviWriter _writer;

        internal AviVideoStream(AviWriter writer, int width, int height, BitsPerPixel bitsPerPixel)
        {
            _writer = writer;
            Width = width;
            Height = height;
            BitsPerPixel = bitsPerPixel;
            Codec = KnownFourCCs.Codecs.Uncompressed;
        }

        public int Width { get; set; }

        public int Height { get; set; }

        public FourCC Codec { get; set; }

        public BitsPerPixel BitsPerPixel { get; set; }

        public void WriteFrame(bool isKeyFrame, byte[] frameData, int startIndex, int count)
        {
            _writer.WriteFrame(isKeyFrame, frameData, startIndex, count);
        }
    }
}
