/*
 * Wraps the native SSELibrary.dll byte-wise vector routines so managed code can run them on byte
 * arrays. One SSELibrary instance owns three unmanaged blocks, each padded and rounded up to a
 * 16-byte boundary. Each public operation copies its input arrays into those blocks, calls a
 * native routine through a cached static delegate, and copies the result blocks back into the
 * caller's arrays. The blocks only grow: a larger request frees and reallocates all three, and a
 * smaller one reuses them. Dispose or the finalizer frees them, and IsPresent reports whether the
 * native library can be called at all.
 */
using System.Runtime.InteropServices;
using System;

namespace Norvetix
{
    // ----------------------------------------------------
    // This class is a manager role of SSELibrary.dll.
    // This is performed VHPM port encode/decode in the SSE.
    // ----------------------------------------------------
    class SSELibrary : IDisposable
    {
        /// <summary>
        /// Capacity in bytes of each aligned block. It is 0 until the first Allocate and is only
        /// ever raised afterwards, so it holds the largest size requested so far.
        /// </summary>
        private int _bytes = 0;
        /// <summary>
        /// Set by the first Dispose call, after which later calls skip DeAllocate.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization. It still
        /// frees the three unmanaged blocks.
        /// </summary>
        ~SSELibrary()
        {
            Dispose(false);
        }

        #region Interface implementation.
        //-----------------------------------------------------------------------------
        // Function name:   #dispose
        // DateTime:        2010/9/10 9:57
        // Description:     Resource recovery.
        // Return:          The (.NET Pattern)
        //-----------------------------------------------------------------------------
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already freed everything, so the finalizer would have nothing left
            // to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer path runs with disposing false. The unmanaged blocks are freed in both
        /// paths.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // DeAllocate frees through the raw pointers and zeroes both pointer sets. It
                // touches no managed objects, so the same call is fit for the finalizer path.
                DeAllocate();
            }
            // Set after freeing, whether or not this was the first call. Once it is true, a second
            // Dispose does nothing.
            this.disposed = true;
        }
        #endregion Interface implementation.

        // Allocated memory.
        // I want to support more than three operators at operation time, except only one or
        // two operators such as the SSE. addition, division, there is so many to place Rawポイン
        // of paternity. Be careful of the trouble occurring.
        IntPtr _rawPtr1 = IntPtr.Zero;
        /// <summary>
        /// Raw addresses returned by AllocHGlobal. They are kept only so DeAllocate can hand
        /// FreeHGlobal exactly what was allocated.
        /// </summary>
        IntPtr _rawPtr2 = IntPtr.Zero;
        IntPtr _rawPtr3 = IntPtr.Zero;
        /// <summary>
        /// The _PtrN fields are the _rawPtrN blocks rounded up to a 16-byte boundary, and the
        /// native routines receive these. Block 1 always holds the destination that is copied back.
        /// Block 2 holds the second operand or the wave output, and block 3 holds the mask or the
        /// source for Operation6.
        /// </summary>
        IntPtr _Ptr1 = IntPtr.Zero;
        IntPtr _Ptr2 = IntPtr.Zero;
        IntPtr _Ptr3 = IntPtr.Zero;

        //-----------------------------------------------------------------------------
        // Function name:   #ctor
        // DateTime:        2010/9/13 7:25
        // Description:     Constructor.
        // Return:          Void.
        //-----------------------------------------------------------------------------
        public SSELibrary(int bytes)
        {
            // Allocates the three blocks up front for this size. Operations with a larger count
            // still grow them later.
            Allocate(bytes);
        }

        //-----------------------------------------------------------------------------
        // Function name:   IsPresent()
        // DateTime:        2010/9/13 7:25
        // Description:     The SSE is valid? (True, effectivity of false /)
        // Return:          
        //-----------------------------------------------------------------------------
        public bool IsPresent()
        {
            // Starts as false, so any failure in the native call reads as SSE not available.
            bool rtn = false;
            try
            {
                // The runtime loads SSELibrary.dll and resolves its IsPresent export on the first
                // call. A DllNotFoundException or EntryPointNotFoundException is caught below and
                // leaves rtn false.
                rtn = SafeNativeMethods.IsPresent();
            }
            catch (Exception)
            {
                // Intentional empty.
            }
            return rtn;
        }

        //-----------------------------------------------------------------------------
        // Function name:   #Allocate
        // DateTime:        2010/9/13 7:47
        // Description:     Secures the memory for an operation.
        // Return:          
        //-----------------------------------------------------------------------------
        private void Allocate(int bytes)
        {
            // Only grows. With 1000 bytes allocated, a request for 500 reuses the blocks, while a
            // request for 2000 frees all three and allocates anew. A count of 0 or less never
            // allocates.
            if (_bytes < bytes)
            {
                // Old block contents are discarded. Each operation copies its inputs in again, so
                // nothing is lost.
                DeAllocate();
                _bytes = bytes;
                int alignment = 16;
                // Two alignment units of padding leave room for the rounding below. The rounding
                // moves the start forward by at most 15 bytes, so _bytes bytes still fit after the
                // aligned pointer.
                _rawPtr1 = Marshal.AllocHGlobal(_bytes + (2 * alignment));
                _rawPtr2 = Marshal.AllocHGlobal(_bytes + (2 * alignment));
                _rawPtr3 = Marshal.AllocHGlobal(_bytes + (2 * alignment));
                // Rounds the address up to the next multiple of 16 using integer division on the
                // 64-bit value. A raw address of 0x1003 gives (0x1003 + 15) / 16 * 16 = 0x1010,
                // and an address already at 0x1010 stays 0x1010.
                _Ptr1 = new IntPtr((alignment) * ((_rawPtr1.ToInt64() + (alignment - 1)) / alignment));
                _Ptr2 = new IntPtr((alignment) * ((_rawPtr2.ToInt64() + (alignment - 1)) / alignment));
                _Ptr3 = new IntPtr((alignment) * ((_rawPtr3.ToInt64() + (alignment - 1)) / alignment));
            }
        }

        //-----------------------------------------------------------------------------
        // Function name:   #DeAllocate
        // DateTime:        2010/9/13 7:47
        // Description:     I cancel that the memory was secured.
        // Return:          
        //-----------------------------------------------------------------------------
        private void DeAllocate()
        {
            // Each block is freed through its raw pointer, and both of its pointers are zeroed.
            // Calling this twice, or before any allocation, therefore frees nothing a second time.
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
        
        // ----------------------------------------------------
        //                  Operations private.
        // ----------------------------------------------------
        private void Operation1(byte[] src, int bytes, SSEDelegate1 dlg)
        {
            // Single-buffer pattern: the native routine reads and writes block 1 in place, and the
            // result overwrites the first bytes of src. src must hold at least bytes elements, or
            // Marshal.Copy throws before the native call. All calls on one instance share these
            // blocks, so they must not overlap.
            Allocate(bytes);
            Marshal.Copy(src, 0, _Ptr1, bytes);
            dlg(_Ptr1, bytes);
            Marshal.Copy(_Ptr1, src, 0, bytes);
        }
        /// <summary>
        /// Works like Operation1, with one extra integer passed to the native routine unchanged.
        /// </summary>
        private void Operation2(byte[] src, int bytes, int operation, SSEDelegate2 dlg)
        {
            Allocate(bytes);
            Marshal.Copy(src, 0, _Ptr1, bytes);
            dlg(_Ptr1, bytes, operation);
            Marshal.Copy(_Ptr1, src, 0, bytes);
        }
        /// <summary>
        /// Two-operand pattern used by most public methods. dest goes into block 1 and src into
        /// block 2. Only block 1 is copied back, so src keeps its values in managed memory.
        /// </summary>
        private void Operation3(byte[] dest, byte[] src, int bytes, SSEDelegate3 dlg)
        {
            Allocate(bytes);
            Marshal.Copy(dest, 0, _Ptr1, bytes);
            Marshal.Copy(src, 0, _Ptr2, bytes);
            dlg(_Ptr1, _Ptr2, bytes);
            Marshal.Copy(_Ptr1, dest, 0, bytes);
        }
        /// <summary>
        /// Adds a third input, mask, in block 3. As before, only dest receives the result.
        /// </summary>
        private void Operation4(byte[] dest, byte[] src, byte[] mask, int bytes, SSEDelegate4 dlg)
        {
            Allocate(bytes);
            Marshal.Copy(dest, 0, _Ptr1, bytes);
            Marshal.Copy(src,  0, _Ptr2, bytes);
            Marshal.Copy(mask, 0, _Ptr3, bytes);
            dlg(_Ptr1, _Ptr2, _Ptr3, bytes);
            Marshal.Copy(_Ptr1, dest, 0, bytes);
        }
        /// <summary>
        /// Works like Operation3, with a step count passed through unchanged. WavePropagate and
        /// Expand8To32 both use it.
        /// </summary>
        private void Operation5(byte[] dest, byte[] src, int bytes, int step, SSEDelegate5 dlg)
        {
            Allocate(bytes);
            Marshal.Copy(dest, 0, _Ptr1, bytes);
            Marshal.Copy(src,  0, _Ptr2, bytes);
            dlg(_Ptr1, _Ptr2, bytes, step);
            Marshal.Copy(_Ptr1, dest, 0, bytes);
        }
        /// <summary>
        /// Three-buffer pattern with two outputs. dest goes into block 1 and src into block 3,
        /// while wave is not copied in. After the call, block 2 is written back into wave and block
        /// 1 into dest.
        /// </summary>
        private void Operation6(byte[] dest, byte[] wave, byte[] src, int bytes, int step, SSEDelegate6 dlg)
        {
            Allocate(bytes);
            Marshal.Copy(dest, 0, _Ptr1, bytes);
            Marshal.Copy(src, 0, _Ptr3, bytes);
            dlg(_Ptr1, _Ptr2, _Ptr3, bytes, step);
            // wave and dest each receive exactly bytes bytes, so both must be at least that long.
            Marshal.Copy(_Ptr2, wave, 0, bytes);
            Marshal.Copy(_Ptr1, dest, 0, bytes);
        }

        // ----------------------------------------------------
        //                         Logical
        // ----------------------------------------------------
        public void AND(byte[] dest, byte[] src, int bytes)
        {
            // Each public method only chooses the native delegate. Buffer growth, copying in and
            // copying back all happen in the Operation helpers.
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_AND);
        }
        public void OR(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_OR);
        }
        public void XOR(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_XOR);
        }
        public void ANDNOT(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_ANDNOT);
        }
        
        // ----------------------------------------------------
        //                     Arithmetic
        // ----------------------------------------------------
        public void Adds_U8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Adds_U8);
        }
        public void Adds_I8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Adds_I8);
        }
        public void Avg_U8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Avg_U8);
        }
        public void CmpEQ_I8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpEQ_I8);
        }
        public void CmpGT_I8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpGT_I8);
        }
        public void CmpGT_U8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpGT_U8);
        }
        public void CmpGTE_U8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpGTE_U8);
        }
        public void CmpLT_I8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpLT_I8);
        }
        public void CmpLT_U8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpLT_U8);
        }
        public void CmpLTE_U8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_CmpLTE_U8);
        }
        public void Max_U8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Max_U8);
        }
        public void Min_U8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Min_U8);
        }
        public void Sub_I8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Sub_I8);
        }
        public void Subs_I8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Subs_I8);
        }
        public void Subs_U8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Subs_U8);
        }
        /// <summary>
        /// The only one-buffer operation in this group: dest is both the input and the output.
        /// </summary>
        public void Abs_I8(byte[] dest, int bytes)
        {
            Operation1(dest, bytes, SafeNativeMethods.Delegate_Abs_I8);
        }
        public void Sign_I8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Sign_I8);
        }
        public void BlendV_I8(byte[] dest, byte[] src, byte[] mask, int bytes)
        {
            // mask is copied into block 3 for the native routine to read. It is not copied back.
            Operation4(dest, src, mask, bytes, SafeNativeMethods.Delegate_BlendV_I8);
        }
        public void Max_I8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Max_I8);
        }
        public void Min_I8(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_Min_I8);
        }
        
        // ----------------------------------------------------
        //                      Others
        // ----------------------------------------------------
        public void WavePropagate(byte[] dest, byte[] src, int bytes, int step)
        {
            // step reaches the native routine unchanged. The result lands in dest, and src is not
            // modified on the managed side.
            Operation5(dest, src, bytes, step, SafeNativeMethods.Delegate_WavePropagation_U8);
        }
        public void WavePropagateBinary(byte[] dest, byte[] wave, byte[] src, int bytes, int step)
        {
            // After the call, wave holds src moved one step and dest its binary form.
            Operation6(dest, wave, src, bytes, step, SafeNativeMethods.Delegate_WavePropagationBinary_U8);
        }
        public void MakeBinary(byte[] dest, byte[] src, int bytes)
        {
            Operation3(dest, src, bytes, SafeNativeMethods.Delegate_MakeBinary);
        }
        /// <summary>
        /// operation travels in the step slot of SSEDelegate5. dest is copied in and out for
        /// exactly bytes bytes, the same count used for src.
        /// </summary>
        public void Expand8To32(byte[] dest, byte[] src, int bytes, int operation)
        {
            Operation5(dest, src, bytes, operation, SafeNativeMethods.Delegate_Expand8To32);
        }
        public void SetAlpha(byte[] dest, int bytes, int operation)
        {
            // operation reaches the native SetAlpha as its alpha parameter, and dest is changed in
            // place.
            Operation2(dest, bytes, operation, SafeNativeMethods.Delegate_SetAlpha);
        }

        // ----------------------------------------------------
        //               C library(my minor choice.)
        // ----------------------------------------------------
        class Fallback
        {
            /// <summary>
            /// Writes the low byte of alpha into every fourth byte, starting at offset 3, within
            /// count bytes. With count 8 it writes offsets 3 and 7, and with a count below 4 it
            /// writes nothing.
            /// </summary>
            unsafe private void SetAlpha(IntPtr ptr, int count, int alpha)
            {
                byte* begin = (byte*)ptr;
                byte* end = (byte*)(ptr + count);
                for (byte* address = begin + 3; address < end; address += 4)
                {
                    *address = (byte)alpha;
                }
            }
        }

        // ----------------------------------------------------
        //             Delegates(Used, also to the P/Invoke processing)
        // ----------------------------------------------------
        public delegate void SSEDelegate1(IntPtr buffer, int bytes);
        /// <summary>
        /// Each delegate shape matches one native signature, so an Operation helper can run any
        /// routine that has the same parameter list.
        /// </summary>
        public delegate void SSEDelegate2(IntPtr buffer, int bytes, int operation);
        public delegate void SSEDelegate3(IntPtr dest, IntPtr src, int bytes);
        public delegate void SSEDelegate4(IntPtr dest, IntPtr src, IntPtr mask, int bytes);
        public delegate void SSEDelegate5(IntPtr dest, IntPtr src, int bytes, int step);
        /// <summary>
        /// The parameter order dest, wave, src matches blocks 1, 2 and 3 as Operation6 passes them.
        /// </summary>
        public delegate void SSEDelegate6(IntPtr dest, IntPtr wave, IntPtr src, int bytes, int step);

        // ----------------------------------------------------
        //              Import native methods.
        // ----------------------------------------------------
        public class SafeNativeMethods
        {
            /// <summary>
            /// These static delegates are created once, when the class is first used, and are
            /// reused for every call instead of building a new delegate per operation.
            /// </summary>
            static public SSEDelegate3 Delegate_AND = new SSEDelegate3(SafeNativeMethods.SSE_AND);
            static public SSEDelegate3 Delegate_OR = new SSEDelegate3(SafeNativeMethods.SSE_OR);
            static public SSEDelegate3 Delegate_XOR = new SSEDelegate3(SafeNativeMethods.SSE_XOR);
            static public SSEDelegate3 Delegate_ANDNOT = new SSEDelegate3(SafeNativeMethods.SSE_ANDNOT);
            static public SSEDelegate3 Delegate_Adds_U8 = new SSEDelegate3(SafeNativeMethods.SSE_Adds_U8);
            static public SSEDelegate3 Delegate_Adds_I8 = new SSEDelegate3(SafeNativeMethods.SSE_Adds_I8);
            static public SSEDelegate3 Delegate_Avg_U8 = new SSEDelegate3(SafeNativeMethods.SSE_Avg_U8);
            static public SSEDelegate3 Delegate_CmpEQ_I8 = new SSEDelegate3(SafeNativeMethods.SSE_CmpEQ_I8);
            static public SSEDelegate3 Delegate_CmpGT_I8 = new SSEDelegate3(SafeNativeMethods.SSE_CmpGT_I8);
            static public SSEDelegate3 Delegate_CmpGT_U8 = new SSEDelegate3(SafeNativeMethods.SSE_CmpGT_U8);
            static public SSEDelegate3 Delegate_CmpGTE_U8 = new SSEDelegate3(SafeNativeMethods.SSE_CmpGTE_U8);
            static public SSEDelegate3 Delegate_CmpLT_I8 = new SSEDelegate3(SafeNativeMethods.SSE_CmpLT_I8);
            static public SSEDelegate3 Delegate_CmpLT_U8 = new SSEDelegate3(SafeNativeMethods.SSE_CmpLT_U8);
            static public SSEDelegate3 Delegate_CmpLTE_U8 = new SSEDelegate3(SafeNativeMethods.SSE_CmpLTE_U8);
            static public SSEDelegate3 Delegate_Max_U8 = new SSEDelegate3(SafeNativeMethods.SSE_Max_U8);
            static public SSEDelegate3 Delegate_Min_U8 = new SSEDelegate3(SafeNativeMethods.SSE_Min_U8);
            static public SSEDelegate3 Delegate_Sub_I8 = new SSEDelegate3(SafeNativeMethods.SSE_Sub_I8);
            static public SSEDelegate3 Delegate_Subs_I8 = new SSEDelegate3(SafeNativeMethods.SSE_Subs_I8);
            static public SSEDelegate3 Delegate_Subs_U8 = new SSEDelegate3(SafeNativeMethods.SSE_Subs_U8);
            /// <summary>
            /// Abs_I8 is the only routine here that uses SSEDelegate1, matching its one-pointer
            /// native signature.
            /// </summary>
            static public SSEDelegate1 Delegate_Abs_I8 = new SSEDelegate1(SafeNativeMethods.SSE_Abs_I8);
            static public SSEDelegate3 Delegate_Sign_I8 = new SSEDelegate3(SafeNativeMethods.SSE_Sign_I8);
            static public SSEDelegate4 Delegate_BlendV_I8 = new SSEDelegate4(SafeNativeMethods.SSE_BlendV_I8);
            static public SSEDelegate3 Delegate_Max_I8 = new SSEDelegate3(SafeNativeMethods.SSE_Max_I8);
            static public SSEDelegate3 Delegate_Min_I8 = new SSEDelegate3(SafeNativeMethods.SSE_Min_I8);
            static public SSEDelegate5 Delegate_WavePropagation_U8 = new SSEDelegate5(SafeNativeMethods.WavePropagation_U8);
            static public SSEDelegate6 Delegate_WavePropagationBinary_U8 = new SSEDelegate6(SafeNativeMethods.WavePropagationBinary_U8);
            static public SSEDelegate3 Delegate_MakeBinary = new SSEDelegate3(SafeNativeMethods.MakeBinary);
            static public SSEDelegate5 Delegate_Expand8To32 = new SSEDelegate5(SafeNativeMethods.Expand8To32);
            static public SSEDelegate2 Delegate_SetAlpha = new SSEDelegate2(SafeNativeMethods.SetAlpha);

            /// <summary>
            /// All imports here use Cdecl. The bool return is marshalled as a 4-byte Win32 BOOL by
            /// default.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern bool IsPresent();

            // ----------------------------------------------------
            //                          Logical
            // ----------------------------------------------------
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_AND(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_OR(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_XOR(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_ANDNOT(IntPtr dst, IntPtr src, int bytes);

            // ----------------------------------------------------
            //                       Arithmetic
            // ----------------------------------------------------
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Adds_U8(IntPtr dest, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Adds_I8(IntPtr dest, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Avg_U8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpEQ_I8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpGT_I8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpGT_U8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpGTE_U8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpLT_I8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpLT_U8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_CmpLTE_U8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Max_U8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Min_U8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Sub_I8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Subs_I8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Subs_U8(IntPtr dst, IntPtr src, int bytes);
            /// <summary>
            /// Takes a single buffer and works in place, so the wrapper copies it in and back
            /// through block 1 only.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Abs_I8(IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Sign_I8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_BlendV_I8(IntPtr dst, IntPtr src, IntPtr mask, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Max_I8(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SSE_Min_I8(IntPtr dst, IntPtr src, int bytes);

            // ----------------------------------------------------
            //                 Independent methods.
            // ----------------------------------------------------
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void WavePropagation_U8(IntPtr dst, IntPtr src, int bytes, int step);
            /// <summary>
            /// wave is the second pointer. The native routine fills it, and the wrapper never
            /// copies managed data into it.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void WavePropagationBinary_U8(IntPtr dst, IntPtr wave, IntPtr src, int bytes, int step);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void MakeBinary(IntPtr dst, IntPtr src, int bytes);
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Expand8To32(IntPtr dst, IntPtr src, int bytes, int operation);
            /// <summary>
            /// The third argument is the alpha value. SSELibrary.SetAlpha supplies it from its
            /// operation parameter.
            /// </summary>
            [DllImport("SSELibrary.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern void SetAlpha(IntPtr dst, int bytes, int alpha);
        }
    }
}
