/*
 * Declares abstract classes that implement the audio and video encoder interfaces with every
 * member left abstract, so they add no behaviour and each subclass must supply every property and
 * method itself.
 */
using SharpAvi.Codecs.Contracts;
namespace SharpAvi.Codecs.Contracts {
    internal abstract class AudioEncoderContract : IAudioEncoder {
        #region IAudioEncoder Members

        public abstract int ChannelCount { get; }

        public abstract int SamplesPerSecond { get; }

        public abstract int BitsPerSample { get; }

        public abstract short Format { get; }

        public abstract int BytesPerSecond { get; }

        public abstract int Granularity { get; }

        public abstract byte[] FormatSpecificData { get; }

        public abstract int GetMaxEncodedLength(int sourceCount);

        public abstract int EncodeBlock(byte[] source, int sourceOffset, int sourceCount, byte[] destination, int destinationOffset);

        public abstract int Flush(byte[] destination, int destinationOffset);

        #endregion
    }
    internal abstract class VideoEncoderContract : IVideoEncoder {
        #region IVideoEncoder Members

        public abstract FourCC Codec { get; }

        public abstract BitsPerPixel BitsPerPixel { get; }

        public abstract int MaxEncodedSize { get; }

        /// <summary>
        /// isKeyFrame is an out parameter, so every implementation must assign it before returning.
        /// </summary>
        public abstract int EncodeFrame(byte[] source, int srcOffset, byte[] destination, int destOffset, out bool isKeyFrame);

        #endregion
    }
}
