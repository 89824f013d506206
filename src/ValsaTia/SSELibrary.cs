/*
 * Exposes a native SIMD library of byte-wise buffer routines to managed code: bitwise logic,
 * arithmetic, comparisons, min/max, blends, gamma and channel work, and CPU feature queries.
 * SafeNativeMethods declares the P/Invoke entry points, adds managed loops for fill and four
 * bitwise operations, and caches the buffer routines it wraps in static delegate fields. The
 * instance methods take byte arrays and hand them, with the matching cached delegate, to the
 * Operation1 to Operation6 helpers. Each instance owns three 32-byte-aligned unmanaged buffers,
 * sized at construction and released by Dispose or the finalizer. The static IsPresent can be
 * called first to check that the library loads.
 */
using System;
using System.Runtime.InteropServices;

namespace ValsaTia
{
    internal partial class SSELibrary : IDisposable
    {
        /// <summary>
        /// Capacity in bytes of each of the three unmanaged buffers, set by Allocate when it grows
        /// them. It starts at 0, so the first Allocate call with any valid size takes the
        /// allocation path.
        /// </summary>
        private ulong _bytes = 0;
        /// <summary>
        /// Read-only view of that capacity, so callers can see how large a buffer the instance was
        /// last grown to.
        /// </summary>
        public ulong Bytes { get { return _bytes; } }
        /// <summary>
        /// Alignment in bytes for the usable buffer pointers; 32 bytes is the width of a 256-bit
        /// AVX register. Allocate over-allocates by twice this value and rounds each raw address up
        /// to a multiple of it, so changing it changes both the padding and the rounding.
        /// </summary>
        private int _alignment = 32;
        /// <summary>
        /// Addresses returned by Marshal.AllocHGlobal for the three blocks. These, not the aligned
        /// copies, are what DeAllocate passes to FreeHGlobal, and IntPtr.Zero marks a block that is
        /// not currently allocated.
        /// </summary>
        private IntPtr _rawPtr1 = IntPtr.Zero;
        private IntPtr _rawPtr2 = IntPtr.Zero;
        private IntPtr _rawPtr3 = IntPtr.Zero;
        /// <summary>
        /// Aligned addresses inside the matching raw blocks, at most alignment minus one bytes past
        /// the raw start. They are never freed themselves and are reset to IntPtr.Zero whenever
        /// their raw block is released.
        /// </summary>
        private IntPtr _Ptr1 = IntPtr.Zero;
        private IntPtr _Ptr2 = IntPtr.Zero;
        private IntPtr _Ptr3 = IntPtr.Zero;
        /// <summary>
        /// Set once Dispose has run DeAllocate, so later Dispose calls and the finalizer do not
        /// free the same blocks again.
        /// </summary>
        private bool disposed = false;
        //---------------------------------------------------------------------
        public delegate void SSEDelegate1(IntPtr buffer, ulong bytes);
        /// <summary>
        /// Buffer plus an int value: used for the fill routines, where the int is the byte value,
        /// and for SetAlpha, where it carries the alpha. SSEDelegate1 above has no int and is used
        /// by the in-place Abs routines.
        /// </summary>
        public delegate void SSEDelegate2(IntPtr buffer, ulong bytes, int operation );
        /// <summary>
        /// Destination and source sharing one byte count, with dest passed first throughout; the
        /// managed CS_ routines bound to this shape write their result into dest.
        /// </summary>
        public delegate void SSEDelegate3(IntPtr dest, IntPtr src, ulong bytes);
        /// <summary>
        /// Adds a third buffer, used only by the BlendV_I8 family, whose mask pointer sits between
        /// src and the byte count.
        /// </summary>
        public delegate void SSEDelegate4(IntPtr dest, IntPtr src, IntPtr mask, ulong bytes);
        /// <summary>
        /// Destination, source, byte count and one int; bound to WavePropagation_U8, where the int
        /// is a step, and to Expand8To32, where it carries the operation value.
        /// </summary>
        public delegate void SSEDelegate5(IntPtr dest, IntPtr src, ulong bytes, int step);
        /// <summary>
        /// Like SSEDelegate5 with an extra wave buffer between dest and src; only
        /// WavePropagationBinary_U8 is bound to it.
        /// </summary>
        public delegate void SSEDelegate6(IntPtr dest, IntPtr wave, IntPtr src, ulong bytes, int step);

        //--------------------------------------------------------
        public class SafeNativeMethods
        {
            // Available methods for the library
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void WavePropagation_U8(IntPtr dst, IntPtr src, ulong bytes, int step);

            /// <summary>
            /// Same as WavePropagation_U8 above with an additional wave buffer. Every import in
            /// this class names SSELibrary.dll and uses Cdecl; P/Invoke resolves each entry point
            /// at its first call, so a missing export surfaces then as EntryPointNotFoundException.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void WavePropagationBinary_U8(IntPtr dst, IntPtr wave, IntPtr src, ulong bytes, int step);

            /// <summary>
            /// Two-buffer conversion from src into dst over the given count; instances reach it
            /// through Delegate_MakeBinary.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void MakeBinary(IntPtr dst, IntPtr src, ulong bytes);

            /// <summary>
            /// Takes an int operation that the Expand8To32 instance method passes through
            /// unchanged.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Expand8To32(IntPtr dst, IntPtr src, ulong bytes, int operation);
            /// <summary>
            /// Writes an alpha value across dst. A managed method of the same name in Fallback
            /// stores the low byte of alpha in every fourth byte from offset 3.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SetAlpha(IntPtr dst, ulong bytes, int alpha);
            /// <summary>
            /// Unlike the ulong-count routines, this one and the channel, gamma and grayscale
            /// routines below take their byte count as int, so counts above int.MaxValue cannot be
            /// expressed. None of them has a delegate field here.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CombineBuffers(IntPtr dst, IntPtr red, IntPtr green, IntPtr blue, int alpha, int bytes);
            /// <summary>
            /// Takes a separate pointer for each of the red, green, blue and alpha planes besides
            /// dst; the RGB variant below drops the alpha pointer.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SeparateBuffersARGB(IntPtr dst, IntPtr red, IntPtr green, IntPtr blue, IntPtr alpha, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SeparateBuffersRGB(IntPtr dst, IntPtr red, IntPtr green, IntPtr blue, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SeparateTest(IntPtr dst, IntPtr red, IntPtr green, IntPtr blue, int bytes);
            /// <summary>
            /// Gamma setters take float values and return nothing. The ApplyGamma family that
            /// follows takes only a buffer and a count, while the ApplyGammaValue family passes its
            /// gamma with every call.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SetGammaValue(float gamma);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SetGammaValueRed(float gamma);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SetGammaValueGreen(float gamma);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SetGammaValueBlue(float gamma);
            /// <summary>
            /// Sets the three per-channel values in one call, as an alternative to the three
            /// single-channel setters above.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SetGammaValuesRGB(float gammaRed, float gammaGreen, float gammaBlue);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void ApplyGamma(IntPtr dst, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void ApplyGammaRed(IntPtr dst, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void ApplyGammaGreen(IntPtr dst, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void ApplyGammaBlue(IntPtr dst, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void ApplyGammaValue(IntPtr dst, int bytes, float gamma);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void ApplyGammaValueRed(IntPtr dst, int bytes, float gamma);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void ApplyGammaValueGreen(IntPtr dst, int bytes, float gamma);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void ApplyGammaValueBlue(IntPtr dst, int bytes, float gamma);
            /// <summary>
            /// Grayscale takes three plane pointers, an int alpha and an int count;
            /// SetGrayScaleValues below takes three float values and no buffer.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void ApplyGrayScale(IntPtr pDst, IntPtr pRed, IntPtr pGreen, IntPtr pBlue, int alpha, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SetGrayScaleValues(float red, float green, float blue);

            /// <summary>
            /// Returns bool, which P/Invoke marshals by default as a 4-byte Win32 BOOL, as do all
            /// the Supports_ queries below. The static SSELibrary.IsPresent wraps this call in a
            /// try/catch.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool IsPresent();

            /// <summary>
            /// CPU feature queries, one per instruction set extension, each forwarded by an
            /// instance method of the same name further down; none takes arguments.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_MMX();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_MMXEXT();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_3DNOW();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_3DNOWEXT();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_SSE1();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_SSE2();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_SSE3();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_SSSE3();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_SSE4A();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_SSE41();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_SSE42();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_AVX1();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_AVX2();

            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool Supports_AVX512();

            /// <summary>
            /// Takes one flag per feature from AVX-512 down to SSE3. With no EntryPoint given, the
            /// method name itself is what binds to the native export, so it must match that
            /// export's spelling.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void DisbleDispatchFeatures(bool avx512, bool avx2, bool avx, bool sse42, bool sse41, bool ssse3, bool sse3);

            /// <summary>
            /// Counterpart taking the same seven flags in the same order, from avx512 to sse3.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void EnableDispatchFeatures(bool avx512, bool avx2, bool avx, bool sse42, bool sse41, bool ssse3, bool sse3);

            /// <summary>
            /// Fill routines in plain, SSE_, AVX_ and CPP_ forms, each with a matching SSEDelegate2
            /// field below; the managed CS_MEMSET8 further down has the same shape.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void MEMSET8(IntPtr dst, ulong bytes, int val);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_MEMSET8(IntPtr dst, ulong bytes, int val);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX_MEMSET8(IntPtr dst, ulong bytes, int val);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_MEMSET8(IntPtr dst, ulong bytes, int val);
            /// <summary>
            /// Each bitwise family comes in five native forms (plain, AVX_, AVX2_, SSE_, CPP_),
            /// plus a managed CS_ form defined later in this class.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AND(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX_AND(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_AND(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_AND(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_AND(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void OR(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_OR(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX_OR(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_OR(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_OR(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void XOR(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_XOR(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX_XOR(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_XOR(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_XOR(IntPtr dst, IntPtr src, ulong bytes);
            /// <summary>
            /// Its managed counterpart CS_ANDNOT below negates the destination word, not the
            /// source: dst = ~dst &amp; src.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void ANDNOT(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_ANDNOT(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX_ANDNOT(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_ANDNOT(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_ANDNOT(IntPtr dst, IntPtr src, ulong bytes);
            /// <summary>
            /// The arithmetic, comparison, min/max, diff, abs, sign and blend families from here on
            /// have plain, SSE-level, AVX2_ and CPP_ forms, but no AVX_ form and no managed CS_
            /// form.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Adds_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Adds_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Adds_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Adds_U8(IntPtr dest, IntPtr src, ulong bytes);
            /// <summary>
            /// Adds_ and Subs_ pairs come in U8 and I8 variants, which read the same bytes as
            /// unsigned values or as two's-complement signed values.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Adds_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Adds_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Adds_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Adds_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Subs_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Subs_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Subs_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Subs_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Subs_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Subs_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Subs_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Subs_I8(IntPtr dest, IntPtr src, ulong bytes);
            /// <summary>
            /// Add_ and Sub_ lack the trailing s of the Adds_ and Subs_ families. The signatures
            /// are identical, so only the name chooses which native export runs.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Add_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Add_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Add_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Add_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Add_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Add_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Add_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Add_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Sub_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Sub_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Sub_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Sub_U8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Sub_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Sub_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Sub_I8(IntPtr dest, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Sub_I8(IntPtr dest, IntPtr src, ulong bytes);
            /// <summary>
            /// Avg_U8 exists only in an unsigned form.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Avg_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Avg_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Avg_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Avg_U8(IntPtr dst, IntPtr src, ulong bytes);
            /// <summary>
            /// Equality has no U8/I8 suffix, because two bytes are equal the same way whether read
            /// as signed or unsigned. The ordered comparisons that follow need separate forms: 0x80
            /// is 128 unsigned but -128 signed.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CmpEQ_8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpEQ_8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_CmpEQ_8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_CmpEQ_8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CmpGT_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpGT_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_CmpGT_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_CmpGT_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CmpGT_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpGT_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_CmpGT_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_CmpGT_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CmpLT_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpLT_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_CmpLT_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_CmpLT_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CmpLT_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpLT_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_CmpLT_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_CmpLT_U8(IntPtr dst, IntPtr src, ulong bytes);
            /// <summary>
            /// GTE and LTE forms complete the set of ordered comparisons, again in U8 and I8
            /// variants.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CmpGTE_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpGTE_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_CmpGTE_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_CmpGTE_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CmpGTE_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpGTE_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_CmpGTE_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_CmpGTE_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CmpLTE_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpLTE_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_CmpLTE_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_CmpLTE_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CmpLTE_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpLTE_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_CmpLTE_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_CmpLTE_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Max_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Max_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Max_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Max_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Max_I8(IntPtr dst, IntPtr src, ulong bytes);
            /// <summary>
            /// The signed max and min families use an SSE41_ prefix instead of SSE_, so their
            /// delegate fields and instance methods are named SSE41_Max_I8 and SSE41_Min_I8.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE41_Max_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Max_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Max_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Min_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Min_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Min_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Min_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Min_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE41_Min_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Min_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Min_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Diff_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Diff_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Diff_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Diff_U8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Diff_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Diff_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Diff_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Diff_I8(IntPtr dst, IntPtr src, ulong bytes);
            /// <summary>
            /// Abs_I8 takes a single buffer and count, so it works on that one buffer and is bound
            /// to SSEDelegate1.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Abs_I8(IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Abs_I8(IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Abs_I8(IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Abs_I8(IntPtr src, ulong bytes);
            /// <summary>
            /// The SSE-level form of Sign_I8 is named SSSE3_Sign_I8.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Sign_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSSE3_Sign_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_Sign_I8(IntPtr dst, IntPtr src, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_Sign_I8(IntPtr dst, IntPtr src, ulong bytes);
            /// <summary>
            /// BlendV takes dst, src, mask and count, with the mask pointer third to match
            /// SSEDelegate4.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void BlendV_I8(IntPtr dst, IntPtr src, IntPtr mask, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_BlendV_I8(IntPtr dst, IntPtr src, IntPtr mask, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void CPP_BlendV_I8(IntPtr dst, IntPtr src, IntPtr mask, ulong bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void AVX2_BlendV_I8(IntPtr dst, IntPtr src, IntPtr mask, ulong bytes);
            //----------------------------------------------------------------------
            // Available methods of internal CS library
            unsafe public static void CS_MEMSET8( IntPtr dst, ulong bytes, int val)
            {
                // Rounds the byte count up to whole 8-byte words. For bytes 10, (10 + 7) / 8 = 2
                // words, so 16 bytes are written and the destination needs room for up to 7 bytes
                // beyond bytes. For bytes 0 the count is 0 and nothing is written.
                ulong count = (bytes + 7ul) / 8u;
                // Only the low 8 bits of val are kept; in the default unchecked context 300
                // becomes 44 and -1 becomes 255.
                byte p = (byte)val;

                // Builds a 64-bit pattern of eight copies of that byte. All eight bytes are equal,
                // so the machine's byte order does not change the result: 0xAB gives
                // 0xABABABABABABABAB.
                ulong v = BitConverter.ToUInt64(new byte[] { p, p, p, p, p, p, p, p }, 0 );
                // Writes through an 8-byte pointer with no alignment adjustment; dst is used as
                // given.
                ulong* ptr = (ulong*)dst;
                // Counts the word total down, advancing the pointer one word, 8 bytes, on each
                // pass.
                for (; count > 0; count--)
                {
                    *ptr = v;
                    ptr++;
                }
            }
            /// <summary>
            /// Managed bitwise AND of src into dst. Despite the name, count is a byte count,
            /// converted to whole words below.
            /// </summary>
            unsafe public static void CS_AND(IntPtr dst, IntPtr src, ulong count )
            {
                // Same rounding as CS_MEMSET8: count 20 gives (20 + 7) / 8 = 3 words, so bytes 20
                // to 23 of dst are also rewritten and the same bytes of src are read.
                ulong count1 = (count + (8u - 1u)) / 8u;
                // The ulong pointers are recast to byte* for the offset arithmetic and to long*
                // for the access, so each step reads and writes one 8-byte word at byte offset i *
                // 8.
                ulong* ptr1 = (ulong*)dst;
                ulong* ptr2 = (ulong*)src;
                // Word i of dst becomes dst[i] & src[i]. Both words are read before the store, so
                // dst and src may be the same buffer.
                for ( ulong i = 0; i < count1; i++ )
                {
                    *(long*)((byte*)ptr1 + (i * 8)) = *(long*)((byte*)ptr1 + (i * 8)) & *(long*)((byte*)ptr2 + (i * 8));
                }
            }
            /// <summary>
            /// Same structure as CS_AND with | in place of &amp;, so each result bit is 1 if either
            /// input bit is 1.
            /// </summary>
            unsafe public static void CS_OR(IntPtr dst, IntPtr src, ulong count)
            {
                ulong count1 = (count + (8u - 1u)) / 8u;
                ulong* ptr1 = (ulong*)dst;
                ulong* ptr2 = (ulong*)src;
                for (ulong i = 0; i < count1; i++)
                {
                    *(long*)((byte*)ptr1 + (i * 8)) = *(long*)((byte*)ptr1 + (i * 8)) | *(long*)((byte*)ptr2 + (i * 8));
                }
            }
            /// <summary>
            /// Same structure with ^: a bit ends up 1 where the two inputs differ, so XOR of a
            /// buffer with itself zeroes it.
            /// </summary>
            unsafe public static void CS_XOR(IntPtr dst, IntPtr src, ulong count)
            {
                ulong count1 = (count + (8u - 1u)) / 8u;
                ulong* ptr1 = (ulong*)dst;
                ulong* ptr2 = (ulong*)src;
                for (ulong i = 0; i < count1; i++)
                {
                    *(long*)((byte*)ptr1 + (i * 8)) = *(long*)((byte*)ptr1 + (i * 8)) ^ *(long*)((byte*)ptr2 + (i * 8));
                }
            }
            /// <summary>
            /// Negates the destination word before the AND. With dst 1100 and src 1010 in binary
            /// the result is 0011 &amp; 1010 = 0010, keeping only bits set in src and clear in dst.
            /// </summary>
            unsafe public static void CS_ANDNOT(IntPtr dst, IntPtr src, ulong count)
            {
                ulong count1 = (count + (8u - 1u)) / 8u;
                ulong* ptr1 = (ulong*)dst;
                ulong* ptr2 = (ulong*)src;
                for (ulong i = 0; i < count1; i++)
                {
                    *(long*)((byte*)ptr1 + (i * 8)) = ~(*(long*)((byte*)ptr1 + (i * 8))) & *(long*)((byte*)ptr2 + (i * 8));
                }
            }
            //---------------------------------------------------------------------
            public static SSEDelegate2 Delegate_CS_MEMSET8 = CS_MEMSET8;
            /// <summary>
            /// Each field is initialised once, when SafeNativeMethods is first used, by converting
            /// a method group to a delegate. The instance wrappers pass these cached instances
            /// instead of creating a new delegate on every call. The CS_ fields point at the
            /// managed loops above; all the others point at P/Invoke declarations.
            /// </summary>
            public static SSEDelegate3 Delegate_CS_AND = CS_AND;
            public static SSEDelegate3 Delegate_CS_OR = CS_OR;
            public static SSEDelegate3 Delegate_CS_XOR = CS_XOR;
            public static SSEDelegate3 Delegate_CS_ANDNOT = CS_ANDNOT;
            /// <summary>
            /// The wave propagation routines use the step-carrying shapes SSEDelegate5 and
            /// SSEDelegate6.
            /// </summary>
            public static SSEDelegate5 Delegate_WavePropagation_U8 = WavePropagation_U8;
            public static SSEDelegate6 Delegate_WavePropagationBinary_U8 = WavePropagationBinary_U8;
            public static SSEDelegate3 Delegate_MakeBinary = MakeBinary;
            /// <summary>
            /// Expand8To32 fits SSEDelegate5 because its fourth argument is an int, like the step
            /// of WavePropagation_U8.
            /// </summary>
            public static SSEDelegate5 Delegate_Expand8To32 = Expand8To32;
            /// <summary>
            /// SetAlpha fits SSEDelegate2, so its alpha travels in the parameter named operation.
            /// </summary>
            public static SSEDelegate2 Delegate_SetAlpha = SetAlpha;
            /// <summary>
            /// Native fill delegates; each passes its int through as the native val argument.
            /// </summary>
            public static SSEDelegate2 Delegate_MEMSET8= MEMSET8;
            public static SSEDelegate2 Delegate_SSE_MEMSET8= SSE_MEMSET8;
            public static SSEDelegate2 Delegate_AVX_MEMSET8= AVX_MEMSET8;
            public static SSEDelegate2 Delegate_CPP_MEMSET8 = CPP_MEMSET8;

            /// <summary>
            /// Bitwise delegates: each name maps to the native export of the same name, and the CS_
            /// forms of these four operations are bound near the top of this list.
            /// </summary>
            public static SSEDelegate3 Delegate_AND = AND;
            public static SSEDelegate3 Delegate_AVX_AND = AVX_AND;
            public static SSEDelegate3 Delegate_AVX2_AND = AVX2_AND;
            public static SSEDelegate3 Delegate_SSE_AND = SSE_AND;
            public static SSEDelegate3 Delegate_CPP_AND = CPP_AND;

            public static SSEDelegate3 Delegate_OR = OR;
            public static SSEDelegate3 Delegate_SSE_OR = SSE_OR;
            public static SSEDelegate3 Delegate_AVX_OR = AVX_OR;
            public static SSEDelegate3 Delegate_AVX2_OR = AVX2_OR;
            public static SSEDelegate3 Delegate_CPP_OR = CPP_OR;

            public static SSEDelegate3 Delegate_XOR = XOR;
            public static SSEDelegate3 Delegate_SSE_XOR = SSE_XOR;
            public static SSEDelegate3 Delegate_AVX_XOR = AVX_XOR;
            public static SSEDelegate3 Delegate_AVX2_XOR = AVX2_XOR;
            public static SSEDelegate3 Delegate_CPP_XOR = CPP_XOR;

            public static SSEDelegate3 Delegate_ANDNOT = ANDNOT;
            public static SSEDelegate3 Delegate_SSE_ANDNOT = SSE_ANDNOT;
            public static SSEDelegate3 Delegate_AVX_ANDNOT = AVX_ANDNOT;
            public static SSEDelegate3 Delegate_AVX2_ANDNOT = AVX2_ANDNOT;
            public static SSEDelegate3 Delegate_CPP_ANDNOT = CPP_ANDNOT;

            /// <summary>
            /// Arithmetic delegates, in plain, SSE_, AVX2_ and CPP_ forms for each operation.
            /// </summary>
            public static SSEDelegate3 Delegate_Adds_U8 = Adds_U8;
            public static SSEDelegate3 Delegate_SSE_Adds_U8 = SSE_Adds_U8;
            public static SSEDelegate3 Delegate_AVX2_Adds_U8 = AVX2_Adds_U8;
            public static SSEDelegate3 Delegate_CPP_Adds_U8 = CPP_Adds_U8;

            public static SSEDelegate3 Delegate_Adds_I8 = Adds_I8;
            public static SSEDelegate3 Delegate_SSE_Adds_I8 = SSE_Adds_I8;
            public static SSEDelegate3 Delegate_AVX2_Adds_I8 = AVX2_Adds_I8;
            public static SSEDelegate3 Delegate_CPP_Adds_I8 = CPP_Adds_I8;

            public static SSEDelegate3 Delegate_Subs_U8 = Subs_U8;
            public static SSEDelegate3 Delegate_SSE_Subs_U8 = SSE_Subs_U8;
            public static SSEDelegate3 Delegate_AVX2_Subs_U8 = AVX2_Subs_U8;
            public static SSEDelegate3 Delegate_CPP_Subs_U8 = CPP_Subs_U8;

            public static SSEDelegate3 Delegate_Subs_I8 = Subs_I8;
            public static SSEDelegate3 Delegate_SSE_Subs_I8 = SSE_Subs_I8;
            public static SSEDelegate3 Delegate_AVX2_Subs_I8 = AVX2_Subs_I8;
            public static SSEDelegate3 Delegate_CPP_Subs_I8 = CPP_Subs_I8;

            public static SSEDelegate3 Delegate_Add_U8 = Add_U8;
            public static SSEDelegate3 Delegate_SSE_Add_U8 = SSE_Add_U8;
            public static SSEDelegate3 Delegate_AVX2_Add_U8 = AVX2_Add_U8;
            public static SSEDelegate3 Delegate_CPP_Add_U8 = CPP_Add_U8;

            public static SSEDelegate3 Delegate_Add_I8 = Add_I8;
            public static SSEDelegate3 Delegate_SSE_Add_I8 = SSE_Add_I8;
            public static SSEDelegate3 Delegate_AVX2_Add_I8 = AVX2_Add_I8;
            public static SSEDelegate3 Delegate_CPP_Add_I8 = CPP_Add_I8;

            public static SSEDelegate3 Delegate_Sub_U8 = Sub_U8;
            public static SSEDelegate3 Delegate_SSE_Sub_U8 = SSE_Sub_U8;
            public static SSEDelegate3 Delegate_AVX2_Sub_U8 = AVX2_Sub_U8;
            public static SSEDelegate3 Delegate_CPP_Sub_U8 = CPP_Sub_U8;

            public static SSEDelegate3 Delegate_Sub_I8 = Sub_I8;
            public static SSEDelegate3 Delegate_SSE_Sub_I8 = SSE_Sub_I8;
            public static SSEDelegate3 Delegate_AVX2_Sub_I8 = AVX2_Sub_I8;
            public static SSEDelegate3 Delegate_CPP_Sub_I8 = CPP_Sub_I8;

            public static SSEDelegate3 Delegate_Avg_U8 = Avg_U8;
            public static SSEDelegate3 Delegate_SSE_Avg_U8 = SSE_Avg_U8;
            public static SSEDelegate3 Delegate_AVX2_Avg_U8 = AVX2_Avg_U8;
            public static SSEDelegate3 Delegate_CPP_Avg_U8 = CPP_Avg_U8;

            /// <summary>
            /// Comparison delegates, each paired with the native comparison export of the same
            /// name.
            /// </summary>
            public static SSEDelegate3 Delegate_CmpEQ_8 = CmpEQ_8;
            public static SSEDelegate3 Delegate_SSE_CmpEQ_8 = SSE_CmpEQ_8;
            public static SSEDelegate3 Delegate_AVX2_CmpEQ_8 = AVX2_CmpEQ_8;
            public static SSEDelegate3 Delegate_CPP_CmpEQ_8 = CPP_CmpEQ_8;

            public static SSEDelegate3 Delegate_CmpGT_I8 = CmpGT_I8;
            public static SSEDelegate3 Delegate_SSE_CmpGT_I8 = SSE_CmpGT_I8;
            public static SSEDelegate3 Delegate_AVX2_CmpGT_I8 = AVX2_CmpGT_I8;
            public static SSEDelegate3 Delegate_CPP_CmpGT_I8 = CPP_CmpGT_I8;

            public static SSEDelegate3 Delegate_CmpGT_U8 =  CmpGT_U8;
            public static SSEDelegate3 Delegate_SSE_CmpGT_U8 = SSE_CmpGT_U8;
            public static SSEDelegate3 Delegate_AVX2_CmpGT_U8 = AVX2_CmpGT_U8;
            public static SSEDelegate3 Delegate_CPP_CmpGT_U8 = CPP_CmpGT_U8;

            public static SSEDelegate3 Delegate_CmpLT_I8 =  CmpLT_I8;
            public static SSEDelegate3 Delegate_SSE_CmpLT_I8 = SSE_CmpLT_I8;
            public static SSEDelegate3 Delegate_AVX2_CmpLT_I8 = AVX2_CmpLT_I8;
            public static SSEDelegate3 Delegate_CPP_CmpLT_I8 = CPP_CmpLT_I8;

            public static SSEDelegate3 Delegate_CmpLT_U8 =  CmpLT_U8;
            public static SSEDelegate3 Delegate_SSE_CmpLT_U8 = SSE_CmpLT_U8;
            public static SSEDelegate3 Delegate_AVX2_CmpLT_U8 = AVX2_CmpLT_U8;
            public static SSEDelegate3 Delegate_CPP_CmpLT_U8 = CPP_CmpLT_U8;

            public static SSEDelegate3 Delegate_CmpGTE_U8 = CmpGTE_U8;
            public static SSEDelegate3 Delegate_SSE_CmpGTE_U8 = SSE_CmpGTE_U8;
            public static SSEDelegate3 Delegate_AVX2_CmpGTE_U8 = AVX2_CmpGTE_U8;
            public static SSEDelegate3 Delegate_CPP_CmpGTE_U8 = CPP_CmpGTE_U8;

            public static SSEDelegate3 Delegate_CmpGTE_I8 = CmpGTE_I8;
            public static SSEDelegate3 Delegate_SSE_CmpGTE_I8 = SSE_CmpGTE_I8;
            public static SSEDelegate3 Delegate_AVX2_CmpGTE_I8 = AVX2_CmpGTE_I8;
            public static SSEDelegate3 Delegate_CPP_CmpGTE_I8 = CPP_CmpGTE_I8;

            public static SSEDelegate3 Delegate_CmpLTE_U8 =  CmpLTE_U8;
            public static SSEDelegate3 Delegate_SSE_CmpLTE_U8 = SSE_CmpLTE_U8;
            public static SSEDelegate3 Delegate_AVX2_CmpLTE_U8 = AVX2_CmpLTE_U8;
            public static SSEDelegate3 Delegate_CPP_CmpLTE_U8 = CPP_CmpLTE_U8;

            public static SSEDelegate3 Delegate_CmpLTE_I8 =  CmpLTE_I8;
            public static SSEDelegate3 Delegate_SSE_CmpLTE_I8 = SSE_CmpLTE_I8;
            public static SSEDelegate3 Delegate_AVX2_CmpLTE_I8 = AVX2_CmpLTE_I8;
            public static SSEDelegate3 Delegate_CPP_CmpLTE_I8 = CPP_CmpLTE_I8;

            public static SSEDelegate3 Delegate_Max_U8 = Max_U8;
            public static SSEDelegate3 Delegate_SSE_Max_U8 = SSE_Max_U8;
            public static SSEDelegate3 Delegate_AVX2_Max_U8 = AVX2_Max_U8;
            public static SSEDelegate3 Delegate_CPP_Max_U8 = CPP_Max_U8;

            public static SSEDelegate3 Delegate_Max_I8 = Max_I8;
            /// <summary>
            /// The signed max and min fields keep the SSE41_ prefix of their native exports.
            /// </summary>
            public static SSEDelegate3 Delegate_SSE41_Max_I8 = SSE41_Max_I8;
            public static SSEDelegate3 Delegate_AVX2_Max_I8 = AVX2_Max_I8;
            public static SSEDelegate3 Delegate_CPP_Max_I8 = CPP_Max_I8;

            public static SSEDelegate3 Delegate_Min_U8 = Min_U8;
            public static SSEDelegate3 Delegate_SSE_Min_U8 = SSE_Min_U8;
            public static SSEDelegate3 Delegate_AVX2_Min_U8 = AVX2_Min_U8;
            public static SSEDelegate3 Delegate_CPP_Min_U8 = CPP_Min_U8;

            public static SSEDelegate3 Delegate_Min_I8 = Min_I8;
            public static SSEDelegate3 Delegate_SSE41_Min_I8 = SSE41_Min_I8;
            public static SSEDelegate3 Delegate_AVX2_Min_I8 = AVX2_Min_I8;
            public static SSEDelegate3 Delegate_CPP_Min_I8 = CPP_Min_I8;

            public static SSEDelegate3 Delegate_Diff_U8 = Diff_U8;
            public static SSEDelegate3 Delegate_SSE_Diff_U8 = SSE_Diff_U8;
            public static SSEDelegate3 Delegate_CPP_Diff_U8 = CPP_Diff_U8;
            public static SSEDelegate3 Delegate_AVX2_Diff_U8 = AVX2_Diff_U8;

            public static SSEDelegate3 Delegate_Diff_I8 = Diff_I8;
            public static SSEDelegate3 Delegate_SSE_Diff_I8 = SSE_Diff_I8;
            public static SSEDelegate3 Delegate_CPP_Diff_I8 = CPP_Diff_I8;
            public static SSEDelegate3 Delegate_AVX2_Diff_I8 = AVX2_Diff_I8;

            /// <summary>
            /// Abs delegates use SSEDelegate1, the only single-buffer shape.
            /// </summary>
            public static SSEDelegate1 Delegate_Abs_I8 = Abs_I8;
            public static SSEDelegate1 Delegate_SSE_Abs_I8 = SSE_Abs_I8;
            public static SSEDelegate1 Delegate_AVX2_Abs_I8 = AVX2_Abs_I8;
            public static SSEDelegate1 Delegate_CPP_Abs_I8 = CPP_Abs_I8;

            public static SSEDelegate3 Delegate_Sign_I8 = Sign_I8;
            /// <summary>
            /// The SSSE3_ form is the SSE-level entry for Sign_I8.
            /// </summary>
            public static SSEDelegate3 Delegate_SSSE3_Sign_I8 = SSSE3_Sign_I8;
            public static SSEDelegate3 Delegate_CPP_Sign_I8 = CPP_Sign_I8;
            public static SSEDelegate3 Delegate_AVX2_Sign_I8= AVX2_Sign_I8;

            /// <summary>
            /// Blend delegates use SSEDelegate4 so the mask buffer can be passed.
            /// </summary>
            public static SSEDelegate4 Delegate_BlendV_I8 = BlendV_I8;
            public static SSEDelegate4 Delegate_SSE_BlendV_I8 = SSE_BlendV_I8;
            public static SSEDelegate4 Delegate_CPP_BlendV_I8 = CPP_BlendV_I8;
            public static SSEDelegate4 Delegate_AVX2_BlendV_I8 = AVX2_BlendV_I8;
        }
        //----------------------------------------------------------------------
        // Ckass used for fallback functions
        private class Fallback
        {
            /// <summary>
            /// Writes the low byte of alpha into byte 3 of each 4-byte group and leaves bytes 0 to
            /// 2 alone. count is a byte count: with count 8 the loop writes offsets 3 and 7; with
            /// count 6 it writes only offset 3, since 7 is not below 6; counts of 3 or less write
            /// nothing.
            /// </summary>
            unsafe private void SetAlpha(IntPtr ptr, int count, int alpha)
            {
                // Starts at offset 3, the fourth byte of the first group.
                byte* pSrc = (byte*)ptr + 3;
                byte* pEnd = ((byte*)ptr + count);
                // Compares against one past the last byte, so a trailing group shorter than 4
                // bytes gets no write.
                while (pSrc < pEnd)
                {
                    *pSrc = (byte)alpha;
                    pSrc += 4;
                }
            }
        }        
        //----------------------------------------------------------------------
        ~SSELibrary()
        {
            // Finalizer path: if the owner never called Dispose, the three unmanaged blocks are
            // freed here. It touches only Marshal-allocated memory, which is permitted during
            // finalization.
            Dispose(false);
        }
        /// <summary>
        /// Explicit release of the unmanaged buffers. Afterwards the aligned pointers are
        /// IntPtr.Zero, so the instance should not be used again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Once the memory is freed the finalizer has nothing left to do, so it is suppressed
            // and the object does not wait on the finalization queue.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Both the explicit path and the finalizer path reach DeAllocate. The disposing flag is
        /// not consulted here, so both paths do the same work.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless; DeAllocate also tolerates repeats,
            // because it zeroes each pointer it frees.
            if (!disposed)
            {
                DeAllocate();
                disposed = true;
            }
        }
        /// <summary>
        /// Static, so it can be called before constructing an instance. It returns what the native
        /// IsPresent reports, or false if the call throws; a missing DLL or export shows up that
        /// way, as DllNotFoundException or EntryPointNotFoundException at the first call.
        /// </summary>
        public static bool IsPresent()
        {
            bool result = false;
            // The catch takes every exception type and discards it, so any failure reads as not
            // present.
            try
            {
                result = SafeNativeMethods.IsPresent();
            }
            catch( Exception)
            {

            }
            return result;
        }
        /// <summary>
        /// Grows the three scratch buffers to at least bytes each and never shrinks them. A request
        /// no larger than the current capacity returns with the existing blocks. Growing discards
        /// the old contents, since the old blocks are freed before the new ones are made.
        /// </summary>
        private void Allocate(ulong bytes)
        {
            // bytes is unsigned, so this rejects only 0; the message names the method and the
            // value.
            if (bytes < 1)
            {
                throw new Exception(String.Format("SSELibrary::Allocate: Attempt to Allocate invalid number of bytes: {0}", bytes));
            }
            // With capacity 1000, a request of 800 keeps the current blocks, while a request of
            // 2000 frees and reallocates all three.
            if (_bytes < bytes)
            {
                // Frees the smaller blocks first. DeAllocate also zeroes the aligned pointers, so
                // none of them points into released memory while the new blocks are made.
                DeAllocate();
                // The capacity is recorded before the allocations below.
                _bytes = bytes;
                // Each block is bytes plus 2 * 32 = 64 bytes, and the size is cast to int for
                // AllocHGlobal. Rounding up moves the usable pointer by at most 31 bytes, so at
                // least bytes + 33 bytes remain after it.
                _rawPtr1 = Marshal.AllocHGlobal((int)_bytes + (2 * _alignment));
                _rawPtr2 = Marshal.AllocHGlobal((int)_bytes + (2 * _alignment));
                _rawPtr3 = Marshal.AllocHGlobal((int)_bytes + (2 * _alignment));
                // Rounds the raw address up to the next multiple of 32: raw 4100 gives (4100 + 31)
                // / 32 = 129, and 129 * 32 = 4128, 28 bytes in. An address already on a multiple
                // of 32 stays where it is.
                _Ptr1 = new IntPtr(_alignment * (((long)_rawPtr1 + (_alignment - 1)) / _alignment));
                _Ptr2 = new IntPtr(_alignment * (((long)_rawPtr2 + (_alignment - 1)) / _alignment));
                _Ptr3 = new IntPtr(_alignment * (((long)_rawPtr3 + (_alignment - 1)) / _alignment));
            }
        }
        /// <summary>
        /// Frees each raw block that is set and clears both its raw and aligned pointer, so no
        /// aligned pointer is left pointing at freed memory. The three blocks are checked
        /// separately, so it works whatever subset is allocated, and a second call does nothing.
        /// </summary>
        private void DeAllocate()
        {
            if (_rawPtr1 != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_rawPtr1);
                _rawPtr1 = IntPtr.Zero;
                _Ptr1 = IntPtr.Zero;
            }
            if (_rawPtr2 != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_rawPtr2);
                _rawPtr2 = IntPtr.Zero;
                _Ptr2 = IntPtr.Zero;
            }
            if (_rawPtr3 != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_rawPtr3);
                _rawPtr3 = IntPtr.Zero;
                _Ptr3 = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Sizes the three buffers immediately; a bytes value of 0 makes the constructor throw from
        /// Allocate.
        /// </summary>
        public SSELibrary(ulong bytes)
        {
            Allocate(bytes);
        }

        /// <summary>
        /// Forwards to the native WavePropagation_U8 through Operation5, with step carried as the
        /// delegate's int argument.
        /// </summary>
        public void WavePropagate(byte[] dest, byte[] src, ulong bytes, int step )
        {
            Operation5(dest, src, bytes, step, SafeNativeMethods.Delegate_WavePropagation_U8);
        }
        /// <summary>
        /// Forwards to WavePropagationBinary_U8 through Operation6, which receives the wave buffer
        /// together with dest and src.
        /// </summary>
        public void WavePropagateBinary(byte[] dest, byte[] wave, byte[] src, ulong bytes, int step)
        {
            Operation6(dest, src, wave, bytes, step, SafeNativeMethods.Delegate_WavePropagationBinary_U8);
        }
        /// <summary>
        /// Routes dest and src to the native MakeBinary through Operation3.
        /// </summary>
        public void MakeBinary(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3( dest, src, bytes, SafeNativeMethods.Delegate_MakeBinary);
        }
        /// <summary>
        /// Passes operation through Operation5 as the fourth argument of the native Expand8To32.
        /// </summary>
        public void Expand8To32(byte[] dest, byte[] src, ulong bytes, int operation)
        {
            Operation5( dest, src, bytes, operation, SafeNativeMethods.Delegate_Expand8To32);
        }
        /// <summary>
        /// The int called operation here is the alpha value handed to the native SetAlpha through
        /// Operation2.
        /// </summary>
        public void SetAlpha(byte[] dest, ulong bytes, int operation)
        {
            Operation2( dest, bytes, operation, SafeNativeMethods.Delegate_SetAlpha);
        }
        /// <summary>
        /// Calls the native query directly, without the try/catch of IsPresent, so it throws if the
        /// library cannot be loaded. The same holds for every Supports_ method below.
        /// </summary>
        public bool Supports_MMX()
        {
            return SafeNativeMethods.Supports_MMX();
        }
        public bool Supports_MMXEXT()
        {
            return SafeNativeMethods.Supports_MMXEXT();
        }
        public bool Supports_3DNOW()
        {
            return SafeNativeMethods.Supports_3DNOW();
        }
        public bool Supports_3DNOWEXT()
        {
            return SafeNativeMethods.Supports_3DNOWEXT();
        }
        public bool Supports_SSE1()
        {
            return SafeNativeMethods.Supports_SSE1();
        }
        public bool Supports_SSE2()
        {
            return SafeNativeMethods.Supports_SSE2();
        }
        public bool Supports_SSE3()
        {
            return SafeNativeMethods.Supports_SSE3();
        }
        public bool Supports_SSSE3()
        {
            return SafeNativeMethods.Supports_SSSE3();
        }
        public bool Supports_SSE4A()
        {
            return SafeNativeMethods.Supports_SSE4A();
        }
        public bool Supports_SSE41()
        {
            return SafeNativeMethods.Supports_SSE41();
        }
        public bool Supports_SSE42()
        {
            return SafeNativeMethods.Supports_SSE42();
        }
        public bool Supports_AVX1()
        {
            return SafeNativeMethods.Supports_AVX1();
        }
        /// <summary>
        /// As with the other queries, the answer comes from the native library on each call;
        /// nothing is cached in this class.
        /// </summary>
        public bool Supports_AVX2()
        {
            return SafeNativeMethods.Supports_AVX2();
        }
        public bool Supports_AVX512()
        {
            return SafeNativeMethods.Supports_AVX512();
        }
        /// <summary>
        /// The instance wrappers from here on share one pattern: each takes byte arrays and a count
        /// and hands them, with the cached delegate of the same name, to an Operation helper. The
        /// name prefix alone chooses which implementation runs.
        /// </summary>
        public void AND(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AND);
        }
        public void SSE_AND(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_AND);
        }
        public void AVX_AND(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX_AND);
        }
        public void AVX2_AND(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_AND);
        }
        public void CPP_AND(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_AND);
        }
        /// <summary>
        /// Runs the managed CS_AND loop rather than a native export; that loop rounds the count up
        /// to whole 8-byte words.
        /// </summary>
        public void CS_AND(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CS_AND);
        }
        /// <summary>
        /// OR family: plain, SSE_, AVX_, AVX2_, CPP_ and the managed CS_ form, the same six
        /// variants as AND.
        /// </summary>
        public void OR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_OR);
        }
        public void SSE_OR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_OR);
        }
        public void AVX_OR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX_OR);
        }
        public void AVX2_OR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_OR);
        }

        public void CPP_OR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_OR);
        }
        /// <summary>
        /// Managed OR loop, with the same rounding up to whole words.
        /// </summary>
        public void CS_OR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CS_OR);
        }
        /// <summary>
        /// XOR family with the same six variants.
        /// </summary>
        public void XOR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_XOR);
        }
        public void SSE_XOR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_XOR);
        }
        public void AVX_XOR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX_XOR);
        }
        public void AVX2_XOR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_XOR);
        }
        public void CPP_XOR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_XOR);
        }
        /// <summary>
        /// Managed XOR loop, with the same rounding up to whole words.
        /// </summary>
        public void CS_XOR(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CS_XOR);
        }
        /// <summary>
        /// ANDNOT family. In the managed CS_ form, the operand that gets negated is the first one,
        /// dest.
        /// </summary>
        public void ANDNOT(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_ANDNOT);
        }
        public void SSE_ANDNOT(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_ANDNOT);
        }
        public void AVX_ANDNOT(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX_ANDNOT);
        }
        public void AVX2_ANDNOT(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_ANDNOT);
        }
        public void CPP_ANDNOT(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_ANDNOT);
        }
        /// <summary>
        /// Managed ANDNOT loop, which stores ~dest &amp; src word by word.
        /// </summary>
        public void CS_ANDNOT(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CS_ANDNOT);
        }
        /// <summary>
        /// Unlike its neighbours, this passes the method group SafeNativeMethods.Adds_U8 rather
        /// than the cached Delegate_Adds_U8 field, so a new SSEDelegate3 is created on each call;
        /// the native function reached is the same.
        /// </summary>
        public void Adds_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Adds_U8);
        }
        public void SSE_Adds_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Adds_U8);
        }
        public void AVX2_Adds_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Adds_U8);
        }
        public void CPP_Adds_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Adds_U8);
        }
        /// <summary>
        /// I8 forms treat each byte as a signed value from -128 to 127, and U8 forms as 0 to 255;
        /// both kinds of wrapper pass the same arrays.
        /// </summary>
        public void Adds_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Adds_I8);
        }
        public void SSE_Adds_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Adds_I8);
        }
        public void AVX2_Adds_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Adds_I8);
        }
        public void CPP_Adds_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Adds_I8);
        }
        /// <summary>
        /// Subs_ wrappers appear in I8 then U8 order here; each forwards to the delegate of its own
        /// name.
        /// </summary>
        public void Subs_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Subs_I8);
        }
        public void SSE_Subs_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Subs_I8);
        }
        public void AVX2_Subs_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Subs_I8);
        }
        public void CPP_Subs_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Subs_I8);
        }
        public void Subs_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Subs_U8);
        }
        public void SSE_Subs_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Subs_U8);
        }
        public void AVX2_Subs_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Subs_U8);
        }
        public void CPP_Subs_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Subs_U8);
        }
        /// <summary>
        /// Like Adds_U8, this passes the method group directly and so builds a fresh delegate on
        /// each call.
        /// </summary>
        public void Add_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Add_U8);
        }
        public void SSE_Add_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Add_U8);
        }
        public void AVX2_Add_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Add_U8);
        }
        public void CPP_Add_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Add_U8);
        }
        public void Add_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Add_I8);
        }
        public void SSE_Add_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Add_I8);
        }
        public void AVX2_Add_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Add_I8);
        }
        public void CPP_Add_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Add_I8);
        }
        public void Sub_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Sub_I8);
        }
        public void SSE_Sub_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Sub_I8);
        }
        public void AVX2_Sub_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Sub_I8);
        }
        public void CPP_Sub_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Sub_I8);
        }
        public void Sub_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Sub_U8);
        }
        public void SSE_Sub_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Sub_U8);
        }
        public void AVX2_Sub_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Sub_U8);
        }

        public void CPP_Sub_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Sub_U8);
        }
        /// <summary>
        /// Avg_U8 wrappers, unsigned only.
        /// </summary>
        public void Avg_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Avg_U8);
        }
        public void SSE_Avg_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Avg_U8);
        }
        public void AVX2_Avg_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Avg_U8);
        }
        public void CPP_Avg_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Avg_U8);
        }
        /// <summary>
        /// The equality wrappers carry no signedness suffix.
        /// </summary>
        public void CmpEQ_8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpEQ_8);
        }
        public void SSE_CmpEQ_8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_CmpEQ_8);
        }
        public void AVX2_CmpEQ_8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_CmpEQ_8);
        }
        public void CPP_CmpEQ_8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_CmpEQ_8);
        }
        /// <summary>
        /// Signed greater-than. For the bytes 0x80 and 0x01, the I8 reading is -128 against 1 while
        /// the U8 reading is 128 against 1, so CmpGT_I8 and CmpGT_U8 can disagree on the same data.
        /// </summary>
        public void CmpGT_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpGT_I8);
        }
        public void SSE_CmpGT_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_CmpGT_I8);
        }
        public void AVX2_CmpGT_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_CmpGT_I8);
        }
        public void CPP_CmpGT_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_CmpGT_I8);
        }
        public void CmpGT_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpGT_U8);
        }
        public void SSE_CmpGT_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_CmpGT_U8);
        }
        public void AVX2_CmpGT_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_CmpGT_U8);
        }
        public void CPP_CmpGT_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_CmpGT_U8);
        }
        public void CmpLT_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpLT_I8);
        }
        public void SSE_CmpLT_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_CmpLT_I8);
        }
        public void AVX2_CmpLT_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_CmpLT_I8);
        }
        public void CPP_CmpLT_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_CmpLT_I8);
        }
        public void CmpLT_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpLT_U8);
        }
        public void SSE_CmpLT_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_CmpLT_U8);
        }
        public void AVX2_CmpLT_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_CmpLT_U8);
        }
        public void CPP_CmpLT_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_CmpLT_U8);
        }
        public void CmpGTE_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpGTE_U8);
        }
        public void SSE_CmpGTE_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_CmpGTE_U8);
        }
        public void AVX2_CmpGTE_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_CmpGTE_U8);
        }
        public void CPP_CmpGTE_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_CmpGTE_U8);
        }
        public void CmpGTE_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpGTE_I8);
        }
        public void SSE_CmpGTE_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_CmpGTE_I8);
        }
        public void AVX2_CmpGTE_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_CmpGTE_I8);
        }
        public void CPP_CmpGTE_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_CmpGTE_I8);
        }
        public void CmpLTE_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpLTE_U8);
        }
        public void SSE_CmpLTE_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_CmpLTE_U8);
        }
        public void AVX2_CmpLTE_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_CmpLTE_U8);
        }
        public void CPP_CmpLTE_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_CmpLTE_U8);
        }
        public void CmpLTE_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpLTE_I8);
        }
        public void SSE_CmpLTE_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_CmpLTE_I8);
        }
        public void AVX2_CmpLTE_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_CmpLTE_I8);
        }
        public void CPP_CmpLTE_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_CmpLTE_I8);
        }
        /// <summary>
        /// Max and Min wrappers for unsigned bytes; the signed families that follow use SSE41_ for
        /// their SSE-level form.
        /// </summary>
        public void Max_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Max_U8);
        }
        public void SSE_Max_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Max_U8);
        }
        public void AVX2_Max_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Max_U8);
        }
        public void CPP_Max_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Max_U8);
        }
        /// <summary>
        /// The SSE-level wrapper for this family is SSE41_Max_I8, matching its native export.
        /// </summary>
        public void Max_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Max_I8);
        }
        public void SSE41_Max_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE41_Max_I8);
        }
        public void AVX2_Max_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Max_I8);
        }
        public void CPP_Max_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Max_I8);
        }
        public void Min_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Min_U8);
        }
        public void SSE_Min_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Min_U8);
        }
        public void AVX2_Min_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Min_U8);
        }
        public void CPP_Min_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Min_U8);
        }
        public void Min_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Min_I8);
        }
        public void SSE41_Min_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE41_Min_I8);
        }
        public void AVX2_Min_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Min_I8);
        }
        public void CPP_Min_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Min_I8);
        }
        /// <summary>
        /// Single-buffer wrapper: Operation1 gets only dest and the count, and the native routine
        /// works on that one buffer.
        /// </summary>
        public void Abs_I8(byte[] dest, ulong bytes)
        {
            Operation1(dest, bytes, SafeNativeMethods.Delegate_Abs_I8);
        }
        public void SSE_Abs_I8(byte[] dest, ulong bytes)
        {
            Operation1(dest, bytes, SafeNativeMethods.Delegate_SSE_Abs_I8);
        }
        public void AVX2_Abs_I8(byte[] dest, ulong bytes)
        {
            Operation1(dest, bytes, SafeNativeMethods.Delegate_AVX2_Abs_I8);
        }
        public void CPP_Abs_I8(byte[] dest, ulong bytes)
        {
            Operation1(dest, bytes, SafeNativeMethods.Delegate_CPP_Abs_I8);
        }
        public void Sign_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Sign_I8);
        }
        /// <summary>
        /// The SSE-level Sign wrapper carries the SSSE3_ prefix of its native export.
        /// </summary>
        public void SSSE3_Sign_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSSE3_Sign_I8);
        }
        public void AVX2_Sign_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Sign_I8);
        }
        public void CPP_Sign_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Sign_I8);
        }
        /// <summary>
        /// Three-array wrapper: the mask array goes to Operation4 between src and the count,
        /// matching SSEDelegate4.
        /// </summary>
        public void BlendV_I8(byte[] dest, byte[] src, byte[] mask, ulong bytes)
        {
            Operation4(dest, src, mask, bytes, SafeNativeMethods.Delegate_BlendV_I8);
        }
        public void SSE_BlendV_I8(byte[] dest, byte[] src, byte[] mask, ulong bytes)
        {
            Operation4(dest, src, mask, bytes, SafeNativeMethods.Delegate_SSE_BlendV_I8);
        }
        public void AVX2_BlendV_I8(byte[] dest, byte[] src, byte[] mask, ulong bytes)
        {
            Operation4(dest, src, mask, bytes, SafeNativeMethods.Delegate_AVX2_BlendV_I8);
        }
        public void CPP_BlendV_I8(byte[] dest, byte[] src, byte[] mask, ulong bytes)
        {
            Operation4(dest, src, mask, bytes, SafeNativeMethods.Delegate_CPP_BlendV_I8);
        }
        /// <summary>
        /// Diff wrappers in U8 and I8 forms, each handing its cached delegate to Operation3.
        /// </summary>
        public void Diff_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Diff_U8);
        }
        public void SSE_Diff_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Diff_U8);
        }
        public void AVX2_Diff_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Diff_U8);
        }
        public void CPP_Diff_U8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Diff_U8);
        }
        public void Diff_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Diff_I8);
        }
        public void SSE_Diff_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_SSE_Diff_I8);
        }
        public void AVX2_Diff_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AVX2_Diff_I8);
        }
        /// <summary>
        /// Last of the wrappers; like the others it passes a cached delegate, here the CPP_ form of
        /// Diff_I8.
        /// </summary>
        public void CPP_Diff_I8(byte[] dest, byte[] src, ulong bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CPP_Diff_I8);
        }
    }
}
