/*
 * Collects static helpers: debug dumps of byte arrays or unmanaged buffers to files, small numeric
 * helpers, a chunked byte fill, and thin wrappers over native memory copy and fill. The SSE-backed
 * byte operations share one lazily created SSELibrary. It is sized by the first call's byte count
 * and grows inside SSELibrary when a later call needs more. Nothing here disposes that shared
 * instance, so its unmanaged blocks stay allocated for the rest of the process.
 */
using System.Runtime.InteropServices;
using System;
using System.IO;

namespace Norvetix
{
    static class Utils
    {
        /// <summary>
        /// Created by the first SSE wrapper call and reused by all later ones. Every caller shares
        /// its buffers, so those calls must not run at the same time.
        /// </summary>
        static private SSELibrary _library = null; // for SSE calling.

        //-----------------------------------------------------------------------------
        // Function name:   #WriteStreamToDisk
        // DateTime:        2010/9/12 20:13
        // Description:     Writes an array to disk.(For debugging.)
        // Return:          
        //-----------------------------------------------------------------------------
        static public void WriteStreamToDisk(string path, byte[] array)
        {
            // FileMode.Create replaces any existing file. FileShare.Read lets other readers open
            // the file while it is being written.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                fs.Write(array, 0, array.Length);
            }
        }
        static public void WriteStreamToDisk(string path, UnmanagedBuffer alloc)
        {
            // Copies ByteCount bytes from the unmanaged pointer into a managed array so the array
            // overload can write them.
            byte[] data = new byte[alloc.ByteCount];
            Marshal.Copy(alloc.ptr, data, 0, data.Length);
            WriteStreamToDisk(path, data);
        }

        //-----------------------------------------------------------------------------
        // Function name:   #Hypotenuse
        // DateTime:        2010/9/9 23:28
        // Description:     calculate Hypotenuse
        // Return:          
        //-----------------------------------------------------------------------------
        static public int Hypotenuse(int width, int height)
        {
            // Rounds the diagonal up: 3 by 4 gives 5, and 1 by 1 gives 1.414, which rounds up to
            // 2. The squares are summed in int, so large sides can overflow before the square
            // root.
            double t = Math.Ceiling(Math.Sqrt(width * width + height * height));
            return Convert.ToInt32(t);
        }

        //-----------------------------------------------------------------------------
        // Function name:   #Range
        // DateTime:        2010/9/4 23:48
        // Description:     I clip a value.
        // Return:          
        //-----------------------------------------------------------------------------
        static public float Range(float min, float max, float val)
        {
            // Clamps val into [min, max]. With 0 and 10, an input of 15 gives 10, -3 gives 0, and
            // 7 stays 7.
            float t = (min > val) ? (min) : (val);
            t = (max < val) ? (max) : (t);
            return t;
        }
        /// <summary>
        /// The same clamp for integers. max is checked last, so when min exceeds max the result is
        /// max.
        /// </summary>
        static public int Range(int min, int max, int val)
        {
            val = (min > val) ? (min) : (val);
            val = (max < val) ? (max) : (val);
            return val;
        }

        //-----------------------------------------------------------------------------
        // Function name:   #Copy
        // DateTime:        2010/9/4 23:48
        // Description:     I copy a value.
        // Return:          
        //-----------------------------------------------------------------------------
        static public void Copy(byte[] dest, byte[] src, int byteCount)
        {
            // Copies the first byteCount bytes of src to the start of dest. Buffer.BlockCopy
            // throws if either array is too short.
            Buffer.BlockCopy(src, 0, dest, 0, byteCount);
        }

        //-----------------------------------------------------------------------------
        // Function name:   #ZeroBuffer
        // DateTime:        2010/9/4 23:48
        // Description:     Value of the buffer with the designated size 0 thing I do.
        // Return:          
        //-----------------------------------------------------------------------------
        static unsafe public void ZeroBuffer(ref byte[] buffer, int byteCount, byte fill = 0)
        {
            int i = 0;
            // Counts whole 8-byte words, and the leftover bytes are filled one by one below. With
            // byteCount 19, two words cover bytes 0 to 15 and the tail loop fills 16 to 18.
            int loop = byteCount/8; // 8 byte
            ulong u64 = 0;
            if(fill != 0)
            {
                // All eight bytes are equal, so the word's value does not depend on byte order.
                // When fill is 0, u64 simply stays 0.
                byte[] v = new byte[8]{ fill, fill, fill, fill, fill, fill, fill, fill};
                u64 = BitConverter.ToUInt64(v, 0);
            }
            // byteCount must not exceed buffer.Length, because the word loop writes through a raw
            // pointer with no bounds check.
            fixed (byte* p = buffer)
            {
                ulong* src = (ulong*)p;
                while (i < loop)
                { 
                    *src++ = u64;
                    ++i;
                }
            }

            // Restarts at the first byte the word loop did not cover.
            i = loop*8; // address
            while (i < byteCount)
            {
                buffer[i] = fill;
                ++i;
            }
        }

        // for SSE.
        static private void InitSSELibrary(int bytes)
        {
            // Only the first call's size is used here. A larger count on a later call is handled
            // by SSELibrary growing its blocks.
            if (_library == null)
            {
                _library = new SSELibrary(bytes);
            }
        }

        /// <summary>
        /// Each wrapper runs the SSE routine in place on dest and leaves src unchanged.
        /// </summary>
        static public void XOR(byte[] dest, byte[] src, int byteCount)
        {
            InitSSELibrary(byteCount);
            _library.XOR(dest, src, byteCount);
        }
        static public void AND(byte[] dest, byte[] src, int byteCount)
        {
            InitSSELibrary(byteCount);
            _library.AND(dest, src, byteCount);
        }
        static public void OR(byte[] dest, byte[] src, int byteCount)
        {
            InitSSELibrary(byteCount);
            _library.OR(dest, src, byteCount);
        }
        static public void AddsU8(byte[] dest, byte[] src, int byteCount)
        {
            InitSSELibrary(byteCount);
            _library.Adds_U8(dest, src, byteCount);
        }
        static public void SubsU8(byte[] dest, byte[] src, int byteCount)
        {
            InitSSELibrary(byteCount);
            _library.Subs_U8(dest, src, byteCount);
        }
 
        // ----------------------------------------------------
        //                    Native methods
        // ----------------------------------------------------
        /// <summary>
        /// Use for native method.
        /// </summary>
        internal class SafeNativeMethods
        { 
            /// <summary>
            /// CopyMemory is a macro; kernel32 exports the routine as RtlMoveMemory.
            /// </summary>
            [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
            public static extern void CopyMemory(IntPtr dest, IntPtr src, uint count);
            /// <summary>
            /// memset from the C runtime, called with Cdecl. It returns dest, which the wrapper
            /// below ignores.
            /// </summary>
            [DllImport("msvcrt.dll", EntryPoint = "memset", CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr MemSet(IntPtr dest, int c, int count);
        }
        //-----------------------------------------------------------------------------
        // Function name:   #CopyMemory
        // DateTime:        2010/9/9 22:47
        // Description:     Copy by memory operation.
        // Return:          
        //-----------------------------------------------------------------------------
        static public void CopyMemory(IntPtr dest, IntPtr src, uint count)
        {
            // RtlMoveMemory has move semantics, so overlapping source and destination ranges are
            // copied correctly.
            SafeNativeMethods.CopyMemory(dest, src, count);
        }

        //-----------------------------------------------------------------------------
        // Function name:   #MemSet
        // DateTime:        2010/9/9 22:47
        // Description:     Memset operation.
        // Return:          
        //-----------------------------------------------------------------------------
        static public void MemSet(IntPtr dest, int c, int count)
        {
            // Writes the low byte of c into each of count bytes, starting at dest.
            SafeNativeMethods.MemSet(dest, c, count);
        }
    }
}
