/*
 * Owns a block of native memory of Width × Height × Depth bytes whose usable start, ptr, is
 * rounded up to an alignment boundary for native routines. Each binary operation checks that both
 * buffers have the same byte count, passes both pointers to the native routine named for it, and
 * returns the left buffer itself so calls can be chained; the static forms just forward to the
 * left operand. CopyRect and CopyRectHR gather rows from a wider source into a one-byte-deep
 * destination. Lock and Unlock wrap a one-slot semaphore that callers take around shared use, and
 * none of these methods take it themselves.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;

namespace Norvetix
{    
    public class UnmanagedBuffer : IDisposable
    {
        /// <summary>
        /// The alignment must be nonzero, because the aligning step divides by it.
        /// </summary>
        private int _alignment;
        /// <summary>
        /// The address as allocated is kept apart from ptr because FreeHGlobal must be given this
        /// address, not the aligned one.
        /// </summary>
        private IntPtr rawPtr;

        public IntPtr ptr;

        /// <summary>
        /// Computed in int, so the product of the three dimensions must stay below int.MaxValue.
        /// </summary>
        public int ByteCount;
        public int Width;
        public int Height;
        public int Depth;
        SemaphoreSlim _sem;

        public UnmanagedBuffer(int widthIn, int heightIn, int depthIn = 1, bool zero = false, int alignmentIn = 16)
        {
            this.Width = widthIn;
            this.Height = heightIn;
            this.Depth = depthIn;
            this.ByteCount = this.Width * this.Height * this.Depth;

            _alignment = alignmentIn;

            // Two alignments of padding leave room after rounding up, which moves the start
            // forward by at most alignment − 1 bytes.
            rawPtr = Marshal.AllocHGlobal(ByteCount + (2 * _alignment));

#region ALIGN DATA

            // Rounds up to the next multiple: with alignment 16 an address of 0x1008 becomes
            // 0x1010, while 0x1010 stays as it is.
            ptr = new IntPtr(_alignment * ((long)(rawPtr + (_alignment - 1)) / _alignment));

#endregion

            // Without zero, the contents are whatever the allocator returned.
            if (zero)
            {
                Zero();
            }

            _sem = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// A flat buffer of countIn single bytes in one row.
        /// </summary>
        public UnmanagedBuffer(int countIn, bool zero = false, int alignmentIn = 16) : this(countIn, 1, 1, zero, alignmentIn)
        {
        }
        
        /// <summary>
        /// Not reentrant: a second Lock on the same thread without an Unlock in between blocks.
        /// </summary>
        public void Lock()
        { 
            _sem.Wait();
        }

        public void Unlock()
        {
            _sem.Release();
        }

        ~UnmanagedBuffer()
        {
            Dispose(false);
        }

        protected bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Native memory is freed on both paths; the finalizer path may not touch _sem.
                if (rawPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(rawPtr);
                    rawPtr = IntPtr.Zero;
                    ptr = IntPtr.Zero;
                }

                if (disposing)
                {
                    _sem.Dispose();
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal static class SafeNativeMethods
        {
            /// <summary>
            /// memset stores the low byte of c in every byte, so Zero(255) fills the buffer with
            /// 0xFF.
            /// </summary>
            [DllImport("msvcrt.dll", EntryPoint = "memset", CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr MemSet(IntPtr dest, int c, int count);
        }

        /// <summary>
        /// Only the byte counts must match, and the buffer then adopts the source's shape: copying
        /// a 2×8×1 buffer into a 4×4×1 one leaves this buffer 2×8×1.
        /// </summary>
        public void Copy(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.Copy: mismatched buffer byte counts");

            Utils.CopyMemory(ptr, other.ptr, (uint)ByteCount);

            this.Width = other.Width;
            this.Height = other.Height;
            this.Depth = other.Depth;
        }

        public void Zero(int val = 0x00)
        {
            SafeNativeMethods.MemSet(ptr, val, ByteCount);
        }

        /// <summary>
        /// Each static form calls the instance method on sourceIn, so sourceIn is the buffer
        /// returned and destIn is passed as the second operand.
        /// </summary>
        public static UnmanagedBuffer XOR(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.XOR(destIn);
        }

        public static UnmanagedBuffer AND(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.AND(destIn);
        }

        public static UnmanagedBuffer OR(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.OR(destIn);
        }

        public static UnmanagedBuffer Add(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.Add(destIn);
        }

        public static UnmanagedBuffer Sub(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.Sub(destIn);
        }

        public static UnmanagedBuffer Avg(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.Avg(destIn);
        }

        public static UnmanagedBuffer EQ(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.EQ(destIn);
        }

        public static UnmanagedBuffer GT(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.GT(destIn);
        }

        public static UnmanagedBuffer GTE(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.GTE(destIn);
        }

        public static UnmanagedBuffer LT(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.LT(destIn);
        }

        public static UnmanagedBuffer LTE(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.LTE(destIn);
        }

        public static UnmanagedBuffer Max(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.Max(destIn);
        }

        public static UnmanagedBuffer Min(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn)
        {
            return sourceIn.Min(destIn);
        }

        public UnmanagedBuffer XOR(UnmanagedBuffer other)
        {
            // The check matters because the native routine is given one length for both pointers.
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.XOR: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_XOR(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer AND(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.AND: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_AND(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer OR(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.OR: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_OR(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer Add(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.Add: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_Adds_U8(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer Sub(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.Sub: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_Subs_U8(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer Avg(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.Avg: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_Avg_U8(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer EQ(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.EQ: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_CmpEQ_I8(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer GT(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.GT: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_CmpGT_U8(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer GTE(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.GT: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_CmpGTE_U8(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer LT(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.LT: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_CmpLT_U8(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer LTE(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.LT: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_CmpLTE_U8(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer Max(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.Max: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_Max_U8(ptr, other.ptr, ByteCount);

            return this;
        }

        public UnmanagedBuffer Min(UnmanagedBuffer other)
        {
            if (other.ByteCount != this.ByteCount)
                throw new Exception("UnmanagedBuffer.Min: mismatched buffer byte counts");

            SSELibrary.SafeNativeMethods.SSE_Min_U8(ptr, other.ptr, ByteCount);

            return this;
        }

        /// <summary>
        /// Takes a Depth 4 source and a Depth 1 destination. The source must be at least as wide
        /// and tall as the destination, and x and y may not exceed the destination's width and
        /// height.
        /// </summary>
        public static void CopyRect(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn, int x, int y)
        {
            if (sourceIn.Depth != 4 || destIn.Depth != 1)
                throw new Exception("UnmanagedBuffer.CopyRect: bad bit depths");

            if (sourceIn.Width < destIn.Width || sourceIn.Height < destIn.Height)
                throw new Exception("UnmanagedBuffer.Copyrect: mismatched dimensions");

            if (x > destIn.Width || y > destIn.Height)
                throw new Exception("UnmanagedBuffer.Copyrect: invalid x,y coordinates");

            int sourceWidth = sourceIn.Width;
            int sourceHeight = sourceIn.Height;
            int destWidth = destIn.Width;
            int destHeight = destIn.Height;

            IntPtr destPtr = destIn.ptr;
            IntPtr sourcePtr = sourceIn.ptr;

            // The start offset counts source rows as 2 × sourceWidth bytes. With an 8 by 8 source,
            // x 1 and y 2, it is 6 × 16 + 6 = 102.
            int offset = (sourceHeight - y) * (sourceWidth * 2) + (sourceWidth - x - 1);
            sourcePtr += offset;

            // Each pass copies destWidth bytes and moves the source on by one 2 × sourceWidth row,
            // so destHeight rows are taken in order.
            for (int row = 0; row < destHeight; row++)
            {
                Utils.CopyMemory(destPtr, sourcePtr, (uint)destWidth);

                destPtr += destWidth;
                sourcePtr += 2 * sourceWidth;
            }
        }

        /// <summary>
        /// Takes a Depth 2 source and a Depth 1 destination, with the same size and coordinate
        /// checks as CopyRect.
        /// </summary>
        public static void CopyRectHR(UnmanagedBuffer sourceIn, UnmanagedBuffer destIn, int x, int y)
        {
            if (sourceIn.Depth != 2 || destIn.Depth != 1)
                throw new Exception("CopyRectHR: bad bit depths");

            if (sourceIn.Width < destIn.Width || sourceIn.Height < destIn.Height)
                throw new Exception("CopyRectHR: mismatched dimensions");

            if (x > destIn.Width || y > destIn.Height)
                throw new Exception("CopyRectHR: invalid x,y coordinates");

            int sourceStride = sourceIn.Width * sourceIn.Depth;
            int destWidth = destIn.Width;
            int destHeight = destIn.Height;

            IntPtr destPtr = destIn.ptr;
            IntPtr sourcePtr = sourceIn.ptr;

            // Starts at row y, column width − x − 1: a source 10 wide with x 3 and y 2 has a
            // stride of 20 and gives 2 × 20 + 6 = 46.
            int offset = y * sourceStride + (sourceStride / 2 - x - 1);
            sourcePtr += offset;

            // The first loop walks up from row y to row 1 and leaves the pointer at row 0. The
            // second walks down from row 0, so with y 2 and a destination 5 rows tall the rows
            // taken are 2, 1, 0, 1, 2.
            for (int row = y; row > 0; row--)
            {
                Utils.CopyMemory(destPtr, sourcePtr, (uint)destWidth);

                destPtr += destWidth;
                sourcePtr -= sourceStride;
            }

            for (int row = 0; row < destHeight - y; row++)
            {
                Utils.CopyMemory(destPtr, sourcePtr, (uint)destWidth);

                destPtr += destWidth;
                sourcePtr += sourceStride;
            }
        }
    }
}
