/*
 * Combines a source byte array into a destination in place with XOR, AND or OR, eight bytes at a
 * time and then byte by byte for the remainder.
 */
namespace Norvetix {
	class Utilities {
		/// <summary>
		/// Both arrays need at least byteCount bytes, because the ulong loop does no bounds checks.
		/// For byteCount 13, count64 is 1: bytes 0 to 7 go as one word and bytes 8 to 12 go singly.
		/// </summary>
		public static unsafe void XorBuffer_Slow(byte[] dest, byte[] src, int byteCount) {
			int count64 = byteCount / 8;
			int i = 0;
			// Handle 64bit chunks
			fixed (byte* ptrDest = dest, ptrSrc = src) {
				ulong* pulDest = (ulong*)ptrDest;
				ulong* pulSrc = (ulong*)ptrSrc;
				for (; i < count64; i++) {
					// Bitwise operations act per bit, so the word-wise results equal the byte-wise
					// ones whatever the byte order.
					pulDest[i] ^= pulSrc[i];
				}
			}
			// Handle bytes beyond 64bit chunks
			i = count64 * 8;
			// The remainder loop runs byteCount mod 8 times, and it is skipped when byteCount is a
			// multiple of eight.
			for (; i < byteCount; i++) {
				dest[i] ^= src[i];
			}
		}

		public static unsafe void AndBuffer_Slow(byte[] dest, byte[] src, int byteCount) {
			int count64 = byteCount / 8;
			int i = 0;
			// Handle 64bit chunks
			fixed (byte* ptrDest = dest, ptrSrc = src) {
				ulong* pulDest = (ulong*)ptrDest;
				ulong* pulSrc = (ulong*)ptrSrc;
				for (; i < count64; i++) {
					pulDest[i] = pulDest[i] & pulSrc[i];
				}
			}
			// Handle bytes beyond 64bit chunks
			i = count64 * 8;
			for (; i < byteCount; i++) {
				dest[i] &= src[i];
			}
		}

		public static unsafe void OrBuffer_Slow(byte[] dest, byte[] src, int byteCount) {
			int count64 = byteCount / 8;
			int i = 0;
			// Handle 64bit chunks
			fixed (byte* ptrDest = dest, ptrSrc = src) {
				ulong* pulDest = (ulong*)ptrDest;
				ulong* pulSrc = (ulong*)ptrSrc;
				for (; i < count64; i++) {
					pulDest[i] |= pulSrc[i];
				}
			}
			// Handle bytes beyond 64bit chunks
			i = count64 * 8;
			for (; i < byteCount; i++) {
				dest[i] |= src[i];
			}
		}
	}
}
