/*
 * Applies one byte-wise combining step, chosen by Operation, to two equally sized unmanaged
 * buffers. DoOperation is the override reached through the CombineBufferOperation base. It unwraps
 * the CombineBuffer pair and dispatches to one public method per CombineStyle. Each method
 * compares ByteCount on both buffers and throws before touching memory if they differ; otherwise
 * it passes dest's pointer first, source's pointer second and the byte count to a
 * SafeNativeMethods routine. The public methods can also be called directly with UnmanagedBuffer
 * arguments, which bypasses Operation.
 */
using System.Runtime.CompilerServices;
using ValsaTia.SSELibrary;
using System;

namespace Norvetix.Models
{
    /// <summary>
    /// Holds no buffer state of its own; all memory belongs to the CombineBuffer objects passed in,
    /// so one instance can be reused across buffer pairs.
    /// </summary>
    public class CombineBufferLogicalOperation : CombineBufferOperation
    {

        /// <summary>
        /// Read on every DoOperation call, so changing it between calls switches the routine
        /// without building a new object.
        /// </summary>
        public CombineStyle Operation;

        /// <summary>
        /// Without an argument the operation is AND.
        /// </summary>
        public CombineBufferLogicalOperation(CombineStyle operation = CombineStyle.AND)
        {
            Operation = operation;
        }
        protected override void DoOperation(CombineBuffer dest, CombineBuffer source)
        {

            // Each case forwards the inner UnmanagedBuffer of dest first. For order-dependent
            // styles such as Sub or the comparisons, swapping the arguments here changes which
            // buffer the native routine receives first.
            switch (Operation)
            {

                case CombineStyle.AND:
                    AND(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.OR:
                    OR(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.XOR:
                    XOR(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.Add:
                    Add(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.Sub:
                    Sub(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.Avg:
                    Avg(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.Max:
                    Max(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.Min:
                    Min(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.EQ:
                    EQ(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.GT:
                    GT(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.GTE:
                    GTE(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.LT:
                    LT(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.LTE:
                    LTE(dest.Buffer, source.Buffer);
                    break;
                case CombineStyle.Diff:
                    Diff(dest.Buffer, source.Buffer);
                    break;
                // Any CombineStyle value without a case leaves dest unchanged and raises no error.
                default:
                    break;
            }
        }

        // _____________________________________________________________________________
        public void XOR(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            // Equal sizes are required because only one count is passed to native code. With
            // buffers of, say, 1024 and 512 bytes, that count would cover more than the smaller
            // buffer, so a plain Exception is thrown first and dest is left as it was.
            if (source.ByteCount != dest.ByteCount)
            {

                throw new Exception("UnmanagedBuffer.XOR: mismatched buffer byte counts");

            }

            // The count comes from source, which after the check equals dest's.
            SafeNativeMethods.SSE_XOR(dest.ptr, source.ptr, source.ByteCount);
        }


        public void AND(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
            {
                throw new Exception("UnmanagedBuffer.AND: mismatched buffer byte counts");
            }

            SafeNativeMethods.SSE_AND(dest.ptr, source.ptr, source.ByteCount);
        }


        public void OR(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
            {
                throw new Exception("UnmanagedBuffer.OR: mismatched buffer byte counts");
            }

            SafeNativeMethods.SSE_OR(dest.ptr, source.ptr, source.ByteCount);
        }


        /// <summary>
        /// Same size check and argument order as XOR; only the native routine differs, and this
        /// holds for every method below as well.
        /// </summary>
        public void Add(UnmanagedBuffer dest, UnmanagedBuffer source)
        {
            if (source.ByteCount != dest.ByteCount)
            {
                throw new Exception("UnmanagedBuffer.Add: mismatched buffer byte counts");
            }

            SafeNativeMethods.SSE_Adds_U8(dest.ptr, source.ptr, source.ByteCount);
        }


        /// <summary>
        /// Sub's result depends on which pointer comes first, so the caller's choice of dest and
        /// source fixes the operand order.
        /// </summary>
        public void Sub(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
                throw new Exception("UnmanagedBuffer.Sub: mismatched buffer byte counts");
            
            SafeNativeMethods.SSE_Subs_U8(dest.ptr, source.ptr, source.ByteCount);
        }


        public void Avg(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
                throw new Exception("UnmanagedBuffer.Avg: mismatched buffer byte counts");

            SafeNativeMethods.SSE_Avg_U8(dest.ptr, source.ptr, source.ByteCount);
        }


        public void EQ(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
                throw new Exception("UnmanagedBuffer.EQ: mismatched buffer byte counts");

            SafeNativeMethods.SSE_CmpEQ_8(dest.ptr, source.ptr, source.ByteCount);
        }


        /// <summary>
        /// GT, GTE, LT and LTE differ only in the routine called; both buffers keep the same roles,
        /// with dest passed first.
        /// </summary>
        public void GT(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
                throw new Exception("UnmanagedBuffer.GT: mismatched buffer byte counts");

            SafeNativeMethods.SSE_CmpGT_U8(dest.ptr, source.ptr, source.ByteCount);
        }


        public void GTE(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
                throw new Exception("UnmanagedBuffer.GTE: mismatched buffer byte counts");

            SafeNativeMethods.SSE_CmpGTE_U8(dest.ptr, source.ptr, source.ByteCount);
        }


        public void LT(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
                throw new Exception("UnmanagedBuffer.LT: mismatched buffer byte counts");

            SafeNativeMethods.SSE_CmpLT_U8(dest.ptr, source.ptr, source.ByteCount);
        }


        public void LTE(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
                throw new Exception("UnmanagedBuffer.LTE: mismatched buffer byte counts");

            SafeNativeMethods.SSE_CmpLTE_U8(dest.ptr, source.ptr, source.ByteCount);
        }


        public void Max(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
                throw new Exception("UnmanagedBuffer.Max: mismatched buffer byte counts");

            SafeNativeMethods.SSE_Max_U8(dest.ptr, source.ptr, source.ByteCount);
        }


        public void Min(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
                throw new Exception("UnmanagedBuffer.Min: mismatched buffer byte counts");

            SafeNativeMethods.SSE_Min_U8(dest.ptr, source.ptr, source.ByteCount);
        }


        /// <summary>
        /// Diff follows the same check-then-call pattern and writes nothing when the counts differ.
        /// </summary>
        public void Diff(UnmanagedBuffer dest, UnmanagedBuffer source)
        {

            if (source.ByteCount != dest.ByteCount)
                throw new Exception("UnmanagedBuffer.Diff: mismatched buffer byte counts");

            SafeNativeMethods.SSE_Diff_U8(dest.ptr, source.ptr, source.ByteCount);
        }
    }
}
