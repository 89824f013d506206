// Stand-in for the SharpAvi package, which no registry here serves: the value types that
// Norvetix's VideoEncoder and SharpAvi/Codecs/Contracts/Codecs.cs use.
namespace SharpAvi
{
    /// <summary>Bits per pixel of an uncompressed video frame.</summary>
    public enum BitsPerPixel
    {
        Bpp24 = 24,
        Bpp32 = 32
    }

    /// <summary>A four-character code as RIFF files store it: the first character in the low byte.</summary>
    public struct FourCC
    {
        public readonly uint Value;

        public FourCC(uint value)
        {
            Value = value;
        }

        public FourCC(string code)
        {
            Value = (uint)(code[0] | code[1] << 8 | code[2] << 16 | code[3] << 24);
        }
    }

    public static class KnownFourCCs
    {
        public static class Codecs
        {
            /// <summary>BI_RGB: frames are stored as they are.</summary>
            public static readonly FourCC Uncompressed = new FourCC(0);
        }
    }
}

namespace SharpAvi.Codecs
{
    public interface IVideoEncoder
    {
        FourCC Codec { get; }
        BitsPerPixel BitsPerPixel { get; }
        int MaxEncodedSize { get; }
        int EncodeFrame(byte[] source, int srcOffset, byte[] destination, int destOffset, out bool isKeyFrame);
    }

    public interface IAudioEncoder
    {
        int ChannelCount { get; }
        int SamplesPerSecond { get; }
        int BitsPerSample { get; }
        short Format { get; }
        int BytesPerSecond { get; }
        int Granularity { get; }
        byte[] FormatSpecificData { get; }
        int GetMaxEncodedLength(int sourceCount);
        int EncodeBlock(byte[] source, int sourceOffset, int sourceCount, byte[] destination, int destinationOffset);
        int Flush(byte[] destination, int destinationOffset);
    }
}
