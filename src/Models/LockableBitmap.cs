/*
 * Wraps a GDI+ bitmap of fixed size and pixel format so that raw access to its pixels is
 * serialized by a one-slot semaphore. Lock takes the semaphore and then locks the whole rectangle
 * for read and write, and Unlock undoes both, so every GetPtr must be paired with a ReleasePtr on
 * the same object. CopyUnmanagedBuffer runs a full lock cycle of its own around copying a native
 * buffer into the bitmap's pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Threading;

namespace Norvetix.Models
{
    class LockableBitmap : IDisposable
    {
        public Bitmap bmp;

        public float Gamma;

        int _width;
        int _height;
        PixelFormat _format;
        Rectangle _rect;
        BitmapData _bitmapData;
        IntPtr _iPtr = IntPtr.Zero;
        /// <summary>
        /// The count is one, and SemaphoreSlim is not reentrant, so calling GetPtr twice without
        /// ReleasePtr blocks the caller.
        /// </summary>
        SemaphoreSlim _sem;

        public LockableBitmap(int width, int height, PixelFormat format = PixelFormat.Format32bppPArgb)
        {
            _width = width;
            _height = height;
            _format = format;

            Gamma = 0.0F;

            this.bmp = new Bitmap(_width, _height, _format);
            _rect = new Rectangle(0, 0, _width, _height);

            _sem = new SemaphoreSlim(1, 1);
        }

#region Disposable

        ~LockableBitmap()
        {
            Dispose(false);
        }

        protected bool disposed = false; 

        /// <summary>
        /// Only the explicit Dispose path releases the bitmap and semaphore; the finalizer path
        /// just marks the object disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (bmp != null) {
                        bmp.Dispose();
                        bmp = null;
                    }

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

#endregion
        private void Lock()
        {
            _sem.Wait();
            // Uses the bitmap's own format, so the pointer exposes the layout chosen at
            // construction.
            _bitmapData = bmp.LockBits(_rect, ImageLockMode.ReadWrite, bmp.PixelFormat);
            _iPtr = _bitmapData.Scan0;
        }

        private void Unlock()
        {
            bmp.UnlockBits(_bitmapData);
            _sem.Release();
        }

        public IntPtr GetPtr()
        {
            Lock();
            return _iPtr;
        }

        public void ReleasePtr()
        {
            Unlock();
        }

        /// <summary>
        /// Copies buffer.ByteCount bytes starting at Scan0. For a 32-bit format the stride is width
        /// × 4, so a 640 by 480 bitmap takes a buffer of exactly 1,228,800 bytes.
        /// </summary>
        public void CopyUnmanagedBuffer(UnmanagedBuffer buffer)
        {
            // The bitmap is locked before the buffer. Keeping that order wherever both are taken
            // keeps two threads from each holding one lock while waiting on the other.
            Lock();
            buffer.Lock();

            Utils.CopyMemory(_iPtr, buffer.ptr, (uint)buffer.ByteCount);

            buffer.Unlock();
            Unlock();
        }
    }
}
