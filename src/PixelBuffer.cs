/*
 * Adds a per-buffer combine mode to the unmanaged buffer, plus expansion of one-byte-per-pixel
 * data into three- or four-byte pixels. Combine reads the mode from the incoming buffer, not from
 * the receiver. The expand routines write into a destination the caller has sized and return it;
 * the 32-bit path calls native code, and a managed loop version sits beside it.
 */
using System.Linq;


namespace Norvetix {
	public class PixelBuffer : UnmanagedBuffer {
		/// <summary>
		/// Mode used when this buffer is passed to another buffer's Combine; its default of 0
		/// matches no case, so Combine then does nothing.
		/// </summary>
		public Models.CombineStyle CombineStyle;

		public PixelBuffer(int widthIn, int heightIn, int depthIn = 1, bool zero = false, int alignmentIn = 16) : base(widthIn, heightIn, depthIn, zero, alignmentIn) {}

		/// <summary>
		/// Applies other onto this buffer in place using other's mode; an unmatched mode leaves
		/// this buffer unchanged.
		/// </summary>
		public void Combine(PixelBuffer other) {
			switch (other.CombineStyle) {
				case Models.CombineStyle.AND: this.AND(other); break;
				case Models.CombineStyle.OR: this.OR(other); break;
				case Models.CombineStyle.XOR: this.XOR(other); break;
				case Models.CombineStyle.Add: this.Add(other); break;
				case Models.CombineStyle.Sub: this.Sub(other); break;
				case Models.CombineStyle.Avg: this.Avg(other); break;
				case Models.CombineStyle.Max: this.Max(other); break;
				case Models.CombineStyle.Min: this.Min(other); break;
				case Models.CombineStyle.EQ: this.EQ(other); break;
				case Models.CombineStyle.GT: this.GT(other); break;
				case Models.CombineStyle.GTE: this.GTE(other); break;
				case Models.CombineStyle.LT: this.LT(other); break;
				case Models.CombineStyle.LTE: this.LTE(other); break;
			}
		}

		/// <summary>
		/// Hides rather than overrides the base Copy, so a call through an UnmanagedBuffer
		/// reference copies the data but not CombineStyle.
		/// </summary>
		new public void Copy(PixelBuffer other) {
			base.Copy(other);
			this.CombineStyle = other.CombineStyle;
		}

		public PixelBuffer Expand8To32(PixelBuffer srcIn, Models.ColorStyle colorStyle) {
			return Expand8To32(this, srcIn, colorStyle);
		}

		/// <summary>
		/// Uses this buffer as the destination, so it needs three bytes for every source byte.
		/// </summary>
		public PixelBuffer Expand8To24(PixelBuffer srcIn, Models.ColorStyle colorStyle) {
			return Expand8To24(this, srcIn, colorStyle);
		}

		/// <summary>
		/// Each source byte becomes a three-byte pixel with channels at offsets 0, 1 and 2 in blue,
		/// green, red order. Only the chosen channels are written; the rest keep the destination's
		/// earlier contents. The destination size is not checked.
		/// </summary>
		public static unsafe PixelBuffer Expand8To24(PixelBuffer destIn, PixelBuffer srcIn, Models.ColorStyle colorStyle) {
			byte* pDest = (byte*)destIn.ptr;
			byte* pSrc = (byte*)srcIn.ptr;
			int iByteCount = srcIn.ByteCount;

			if (colorStyle == Models.ColorStyle.Blue || colorStyle == Models.ColorStyle.Red || colorStyle == Models.ColorStyle.Green) {
				// The start offset selects the channel: Green on source [10, 20] writes 10 to byte
				// 1 and 20 to byte 4.
				if (colorStyle == Models.ColorStyle.Green)
					pDest += 1;
				else if (colorStyle == Models.ColorStyle.Red)
					pDest += 2;

				for (int lLp = 0; lLp < iByteCount; lLp++) {
					*pDest = *pSrc;
					pDest += 3;
					pSrc++;
				}
			}
			else if (colorStyle == Models.ColorStyle.White) {
				// White copies the value into all three channels, which gives a grey level.
				for (int lLp = 0; lLp < iByteCount; lLp++) {
					byte a = *pSrc;
					*pDest = a;
					pDest += 1;
					*pDest = a;
					pDest += 1;
					*pDest = a;
					pDest += 1;
					pSrc++;
				}
			}
			else {
				// Each flag is set by the two styles that share that channel; Black sets none, so
				// the loop only advances pointers and writes nothing.
				bool useBlue = false;
				bool useGreen = false;
				bool useRed = false;
				if (colorStyle == Models.ColorStyle.BlueGreen ||
					colorStyle == Models.ColorStyle.Pink) {
					useBlue = true;
				}
				if (colorStyle == Models.ColorStyle.BlueGreen ||
					colorStyle == Models.ColorStyle.Yellow) {
					useGreen = true;
				}
				if (colorStyle == Models.ColorStyle.Pink ||
					colorStyle == Models.ColorStyle.Yellow) {
					useRed = true;
				}
				// The pointer steps past every channel, written or not, which keeps the three-byte
				// stride.
				for (int lLp = 0; lLp < iByteCount; lLp++) {
					byte a = *pSrc;
					if (useBlue) {
						*pDest = a;
					}
					pDest += 1;
					if (useGreen) {
						*pDest = a;
					}
					pDest += 1;
					if (useRed) {
						*pDest = a;
					}
					pDest += 1;
					pSrc++;
				}
			}

			return destIn;
		}

		public static PixelBuffer Expand8To32(PixelBuffer destIn, PixelBuffer srcIn, Models.ColorStyle colorStyle) {
			// The enum's numeric value goes to native code, so renumbering ColorStyle changes what
			// that code receives.
			SSELibrary.SafeNativeMethods.Expand8To32(destIn.ptr, srcIn.ptr, srcIn.ByteCount, (int)colorStyle);
			return destIn;
		}

		/// <summary>
		/// Managed four-byte-stride loop; the fourth byte of each pixel is never written, and the
		/// destination needs four bytes per source byte.
		/// </summary>
		public static unsafe PixelBuffer Expand8To32_Slow(PixelBuffer destIn, PixelBuffer srcIn, Models.ColorStyle colorStyle) {
			byte* pDest = (byte*)destIn.ptr;
			byte* pSrc = (byte*)srcIn.ptr;
			int iByteCount = srcIn.ByteCount;

			if (colorStyle == Models.ColorStyle.Blue || colorStyle == Models.ColorStyle.Red || colorStyle == Models.ColorStyle.Green) {
				if (colorStyle == Models.ColorStyle.Green)
					pDest += 1;
				else if (colorStyle == Models.ColorStyle.Red)
					pDest += 2;
				{
					// Red starts at offset 2, so source bytes land at 2, 6, 10 and onward.
					for (int lLp = 0; lLp < iByteCount; lLp++) {
						*pDest = *pSrc;
						pDest += 4;
						pSrc++;
					}
				}

			}
			else if (colorStyle == Models.ColorStyle.White) {
				for (int lLp = 0; lLp < iByteCount; lLp++) {
					byte a = *pSrc;
					*pDest = a;
					pDest += 1;
					*pDest = a;
					pDest += 1;
					*pDest = a;
					pDest += 1;
					pDest += 1;
					pSrc++;
				}
			}
			else {
				bool useBlue = false;
				bool useGreen = false;
				bool useRed = false;
				if (colorStyle == Models.ColorStyle.BlueGreen ||
					colorStyle == Models.ColorStyle.Pink) {
					useBlue = true;
				}
				if (colorStyle == Models.ColorStyle.BlueGreen ||
					colorStyle == Models.ColorStyle.Yellow) {
					useGreen = true;
				}
				if (colorStyle == Models.ColorStyle.Pink ||
					colorStyle == Models.ColorStyle.Yellow) {
					useRed = true;
				}
				for (int lLp = 0; lLp < iByteCount; lLp++) {
					byte a = *pSrc;
					if (useBlue) {
						*pDest = a;
					}
					pDest += 1;
					if (useGreen) {
						*pDest = a;
					}
					pDest += 1;
					if (useRed) {
						*pDest = a;
					}
					pDest += 1;
					// Steps over the fourth byte so the next pixel begins four bytes later.
					pDest += 1;
					pSrc++;
				}
			}

			return destIn;
		}
	}
}
