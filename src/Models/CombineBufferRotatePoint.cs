/*
 * Copies two square windows of side 2*Radius-1 out of the canvas, one centred on the source point
 * and one on the display point. It then rewrites display-window pixels from source-window pixels
 * according to an int table held in the transforms buffer, and pastes the display window back at
 * the same place. Encoded selects the run-length table format and is the default; the raw format
 * holds one int per window pixel. Both work buffers are allocated once in the constructor at that
 * radius and are released by Dispose.
 */
using System.Runtime.CompilerServices;
using System;

namespace Norvetix.Models
{
    internal class CombineBufferRotatePoint : CombineBufferOperation, IDisposable
    {


        public bool Encoded = true;

        public int DisplayX, DisplayY, SourceX, SourceY, Radius;


        int _width;

        UnmanagedBuffer _bufferSource, _bufferDest;

        public CombineBufferRotatePoint(int radius = 128, int x1 = 0, int y1 = 0, int x2 = 0, int y2 = 0)
        {
            DisplayX = x1;
            DisplayY = y1;
            SourceX = x2;
            SourceY = y2;
            Radius = radius;
            // An odd width keeps a single centre pixel: radius 128 gives 255.
            _width = radius * 2 - 1;
            _bufferSource = new UnmanagedBuffer((ulong)_width, (ulong)_width, (ulong)1, false, 32);
            _bufferDest = new UnmanagedBuffer((ulong)_width, (ulong)_width, (ulong)1, false, 32);
            Standalone = false;
        }

        protected bool disposed;

        //Implement IDisposable.

        protected virtual void Dispose(bool disposing)
        {

            if (!disposed)
            {

                if (disposing)
                {

                    if (_bufferSource != null)
                    {

                        // Only _bufferSource is tested; both buffers are released and nulled
                        // together.
                        _bufferSource.Dispose();
                        _bufferSource = null;

                        _bufferDest.Dispose();
                        _bufferDest = null;

                    }

                }

                disposed = true;

            }

        }

        public void Dispose()
        {

            Dispose(true);
            GC.SuppressFinalize(this);

        }




        // Part of CombineBufferOperation overrides
        protected override void DoOperation(CombineBuffer canvas, CombineBuffer transforms)
        {
            if (Encoded)
                DoOperationEncoded(canvas, transforms);
            else
                DoOperationRaw(canvas, transforms);
        }

        unsafe private void DoOperationRaw(CombineBuffer canvas, CombineBuffer transforms)
        {
            // Radius-1 equals _width/2 for any radius, so both paths place the window alike.
            // DisplayX 200 with radius 128 starts the window at column 73.
            int x1 = DisplayX - (Radius - 1);
            int y1 = DisplayY - (Radius - 1);
            int x2 = SourceX - (Radius - 1);
            int y2 = SourceY - (Radius - 1);
            UnmanagedBuffer.BitBltCopy(canvas.Buffer, _bufferSource, x2, y2, _width, _width, 1);
            UnmanagedBuffer.BitBltCopy(canvas.Buffer, _bufferDest, x1, y1, _width, _width, 1);

            byte* d = (byte*)_bufferDest.ptr;
            byte* s = (byte*)_bufferSource.ptr;
            int* t = (int*)transforms.Buffer.ptr;

            for (int y = 0; y < _width * _width; y++)
            {
                int pix = t[y];
                // A zero entry means keep the display pixel, so in this format source pixel 0 is
                // never copied.
                if (pix != 0)
                    d[y] = s[pix];
            }
            UnmanagedBuffer.BitBltPaste(_bufferDest, canvas.Buffer, x1, y1, _width, _width, 1);
        }
        unsafe private void DoOperationEncoded(CombineBuffer canvas, CombineBuffer transforms)
        {
            int halfway = _width / 2;
            int x1 = DisplayX - halfway;
            int y1 = DisplayY - halfway;
            int x2 = SourceX - halfway;
            int y2 = SourceY - halfway;
            UnmanagedBuffer.BitBltCopy(canvas.Buffer, _bufferSource, x2, y2, _width, _width, 1);
            UnmanagedBuffer.BitBltCopy(canvas.Buffer, _bufferDest, x1, y1, _width, _width, 1);

            byte* d = (byte*)_bufferDest.ptr;
            byte* s = (byte*)_bufferSource.ptr;

            int* t = (int*)transforms.Buffer.ptr;

            int* end = null;
            // C# evaluates t before the post-increment, so end lies the header's value of ints
            // past the header itself; the count includes the header.
            end = t + *t++;
            while (t < end)
            {
                // Each record is a skip of pixels to leave unchanged, then a run length, then that
                // many source indices, copied in order while d advances.
                d += *t++;
                int iterations = *t++;
                for (int i = 0; i < iterations; i++)
                {
                    *d++ = s[*t++];
                }
            }
            UnmanagedBuffer.BitBltPaste(_bufferDest, canvas.Buffer, x1, y1, _width, _width, 1);
        }
    }
}
