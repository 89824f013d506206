/*
 * Builds, caches and steps through a looping sequence of composited frames. Frames are produced on
 * demand: RenderFrame keeps rendering the next unrendered index until the cache holds the one
 * requested. Each render asks every enabled render object for its buffer, merges them into one
 * shared pixel buffer and copies that into a new bitmap stored in the cache, folded by the cycle
 * length. Static methods drive the single instance held in engine, and resets clear the cache,
 * rewind to frame 0 and notify Delegate_RenderReset.
 */
using System;
using System.Threading;

using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows.Forms;

using Norvetix.Models;
using Norvetix.IO;

namespace Norvetix.Render
{
    class RenderEngine : IDisposable  
    {
        public delegate void RenderReset();
        /// <summary>
        /// Invoked after the resets requested through Reset, SetRenderObjectList or
        /// ResetRenderCache, but not after Modify or ResetRender.
        /// </summary>
        public RenderReset Delegate_RenderReset;

        /// <summary>
        /// The single shared instance that the static navigation methods act on; each of them does
        /// nothing while it is null.
        /// </summary>
        public static RenderEngine engine;

        int _width;
        int _height;

        int _frameNum;
        /// <summary>
        /// Highest index rendered so far, kept unfolded. A value of -1 means nothing has been
        /// rendered, so the next render starts at frame 0.
        /// </summary>
        int _lastRendered;

        int _cycle;        

        List<RenderObjectBase> _renderList = new List<RenderObjectBase>();
        CacheManager<LockableBitmap> _cache;
        PixelBuffer _pbBuffer;
        SemaphoreSlim _semaphoreRender;

#region Disposable

        ~RenderEngine()
        {
            Dispose(false);
        }

        protected bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    _semaphoreRender.Dispose();
                    _pbBuffer.Dispose();
                    _cache.Dispose();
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

        public RenderEngine(int width, int height, int cycle)
        {            
            _frameNum = 0;
            _lastRendered = -1;

            _semaphoreRender = new SemaphoreSlim(1, 1);

            Modify(width, height, cycle);
        }

        /// <summary>
        /// The shared pixel buffer is always rebuilt at the new size, but the cache is replaced
        /// only when the cycle length changes; ResetRender then clears whatever cache remains.
        /// </summary>
        public void Modify(int width, int height, int cycle)
        {
            _width = width;
            _height = height;

            if (_pbBuffer != null) _pbBuffer.Dispose();
            _pbBuffer = new PixelBuffer(_width, _height, 4);

            if(cycle != _cycle)
            {
                _cycle = cycle;
                if (_cache != null) _cache.Dispose();
                _cache = new CacheManager<LockableBitmap>(_cycle);
            }

            ResetRender();
        }

        public void ResetRender()
        {
            RenderObjectBase.StaticSet(_width, _height, _cycle);

            ResetFrameCache();
        }
        
        private void ResetFrameCache()
        {            
            if (_cache != null) { _cache.Clear(); }

            _lastRendered = -1;            

            ResetFrameLoop();
        }

        public void PersistCache(string path)
        {                      
            // The count includes reference slots, and files are named by two-digit index, so 12
            // frames are saved as 00.bmp through 11.bmp under path.
            for (int i = 0; i < _cache.Count; i++)
            {
                LockableBitmap lb = _cache[i];

                lb.bmp.Save(path + "\\" + i.ToString("D2") + ".bmp", ImageFormat.Bmp);
            }
        }

        public void PersistCurrentFrame(string path)
        {
            ImageFormat format = GetImageFormatFromFileName(path);            

            LockableBitmap lb = _cache[_frameNum];

            lb.bmp.Save(path, format);
        }

        private static ImageFormat GetImageFormatFromFileName(string fileName)
        {
            ImageFormat format;

            // Extensions are lowered before matching. An unlisted one such as .tif falls to the
            // default and is saved as JPEG.
            string extension = Path.GetExtension(fileName).ToLower();

            switch (extension)
            {
                case ".tiff":
                    format = ImageFormat.Tiff;
                    break;
                case ".ico":
                    format = ImageFormat.Icon;
                    break;
                case ".gif":
                    format = ImageFormat.Gif;
                    break;
                case ".png":
                    format = ImageFormat.Png;
                    break;
                case ".jpeg":
                case ".jpg":
                    format = ImageFormat.Jpeg;
                    break;
                case ".bmp":
                    format = ImageFormat.Bmp;
                    break;
                default:                    
                    format = ImageFormat.Jpeg;
                    break;
            }

            return format;
        }

        public void PersistVideo(string fileName, int frameRate)
        {
            VideoEncoder.SaveVideo24bpp(_width, _height, _cycle, fileName, frameRate);
        }

        public static void Reset()
        {
            if (engine != null)
            {
                engine.ResetFrameCache();
                engine.OnReset();
            }
        }
        
        public static void MoveNextFrame()
        {
            if (engine != null)
            {
                engine.Next();

                engine.RenderCurrentFrame();
            }
        }

        public static void MovePrevFrame()
        {
            if (engine != null)
            {
                engine.Prev();

                engine.RenderCurrentFrame();
            }
        }

        public static void Beginning()
        {
            if (engine != null)
            {
                engine.MoveBeginning();
            }
        }

        public static void Ending()
        {
            if (engine != null)
            {
                engine.MoveEnd();
            }
        }

        private void MoveBeginning()
        {
            ResetFrameLoop();

            RenderFrame(0);
        }

        private void MoveEnd()
        {
            // Rewinding to 0 and then stepping back wraps to the last frame, cycle − 1. The step
            // goes through the static engine field, so it acts on that instance and renders the
            // frame.
            ResetFrameLoop();

            MovePrevFrame();
        }

        public LockableBitmap GetCurrentFrame()
        {
            RenderFrame(_frameNum);

            return _cache[_frameNum];
        }

        public void Next()
        {
            // Wraps within the cycle, so with a cycle of 30 frame 29 advances to 0. The cycle must
            // be nonzero here, since % by zero throws.
            _frameNum++;
            _frameNum %= _cycle;            
        }

        public void Prev()
        {
            _frameNum--;
            // Adding _cycle before the remainder keeps the result non-negative: with a cycle of
            // 30, frame 0 steps back to 29.
            _frameNum = (_frameNum + _cycle) % _cycle;
        }

        public Bitmap GetFirstFrame()
        {
            LockableBitmap lb = null;

            RenderFrame(0);

            lb = _cache[0];

            if (lb != null)
            {
                return lb.bmp;
            }

            return null;
        }

        private void RenderCurrentFrame()
        {
            RenderFrame(_frameNum);
        }          

        private void RenderFrame(int frameNum)
        {
            // Frames are rendered in order and never skipped, so asking for frame 5 right after a
            // reset renders frames 0 through 5. Both sides fold by the cycle, so once every slot
            // of the cycle exists, any request is already satisfied.
            while(!_cache.ContainsKey(frameNum))
            {
                RenderNextFrame();                              
            }
        }        

        private void RenderNextFrame()
        {            
            _lastRendered++;

            // _lastRendered is folded on lookup, so after a 30-frame cycle is complete, index 30
            // maps to the cached slot 0 and is skipped.
            if (!_cache.ContainsKey(_lastRendered))
            {
                List<PixelBuffer> frames = new List<PixelBuffer>();

                for (int i = 0; i < _renderList.Count; i++)
                {
                    if (_renderList[i].Enabled)
                    {
                        // Each enabled object supplies its buffer for this index, and
                        // CombineFrameBuffers disposes those buffers once they are merged.
                        PixelBuffer buffer = _renderList[i].GetFrame(_lastRendered);

                        frames.Add(buffer);
                    }
                }

                CombineFrameBuffers(frames);

                // Each frame gets a new bitmap because the cache keeps it, and the cache disposes
                // it when cleared.
                LockableBitmap lb = new LockableBitmap(_width, _height, PixelFormat.Format32bppPArgb);
                lb.CopyUnmanagedBuffer(_pbBuffer);

                _cache[_lastRendered] = lb;
            }
        }

        private void CombineFrameBuffers(List<PixelBuffer> list)
        {
            PixelBuffer buff;

            int listCount = list.Count;

            _pbBuffer.Lock();

            if (list.Count == 0)
            {
                // With no enabled objects every byte is set to 255.
                _pbBuffer.Zero(255);
            }
            else
            {
                buff = list[0];

                // The first buffer is copied rather than combined, so bytes left from the previous
                // frame in _pbBuffer play no part.
                _pbBuffer.Copy(list[0]);
                buff.Dispose();

                for (int frameIndex = 1; frameIndex < listCount; frameIndex++)
                {
                    buff = list[frameIndex];

                    _pbBuffer.Combine(buff);
                    buff.Dispose();
                }
            }

            // The native SetAlpha pass runs over the merged buffer's full byte count with 0xFF
            // before the buffer is unlocked.
            SSELibrary.SafeNativeMethods.SetAlpha(_pbBuffer.ptr, _pbBuffer.ByteCount, 0xFF);

            _pbBuffer.Unlock();
        }

        public void SetRenderObjectList(List<RenderObjectBase> list)
        {
            // Replacing the list invalidates every cached frame, because those frames were
            // composed from the old objects.
            _renderList = list;

            ResetFrameCache();
            OnReset();
        }
        
        public LockableBitmap GetFrame(int frameNumber)
        {
            RenderFrame(frameNumber);

            return _cache[frameNumber];
        }
        
        public void ResetFrameLoop()
        {
            _frameNum = 0;
        }
        
        public void ResetRenderCache()
        {
            ResetFrameCache();
            OnReset();
        }

        private void OnReset()
        {
            if (Delegate_RenderReset != null)
            {
                Delegate_RenderReset();
            }
        }
    }
}
