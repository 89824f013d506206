using System.Runtime.CompilerServices;
using MyExtensions;
using System;
using System.Collections.Generic;

namespace Norvetix.Models
{
    internal class RotatePoint : RenderPoint
    {
        // Defaults
        public const int DEFAULT_RADIUS = 128;

        // Manage the radius specified (default: 128)
        private ulong _radius = DEFAULT_RADIUS;

        // Allocated on construction based on _radius
        CombineBufferRotatePoint _cbo;


        // These belong in the base class
        /* ________________________________________________________________________________*/
        // These are the template buffers that are transformed to show the animation
        protected static bool __classInitialized = false;
        /// <summary>
        /// Shared by every rotate point and rebuilt whenever a point draws with another radius.
        /// </summary>
        protected static UnmanagedBuffer __rotateTemplateForward = null, __rotateTemplateReverse = null;

        /// <summary>
        /// Frame caches for each direction; UpdateCacheReference chooses one of them by the current
        /// direction.
        /// </summary>
        protected static Dictionary<int, UnmanagedBuffer> __rotateForwardDict128, __rotateReverseDict128;



        protected static float _frameAngle;

        protected static new void StaticInitializeClass(bool force = false)
        {

            RenderPoint.StaticInitializeClass(force);
            if (!__classInitialized || force)
            {

                RenderObjectBase.DisposeObject(__rotateTemplateForward);
                __rotateTemplateForward = null;
                RenderObjectBase.DisposeObject(__rotateTemplateReverse);
                __rotateTemplateReverse = null;

                __classInitialized = true;

                __rotateForwardDict128 = new Dictionary<int, UnmanagedBuffer>();
                __rotateReverseDict128 = new Dictionary<int, UnmanagedBuffer>();

                // Each frame turns by 2*pi/64, so 64 frames make one full rotation.
                _frameAngle = Convert.ToSingle(Math.PI * 2 / (16 * 4));
            }
        }

        /* ================================================================================*/


        static RotatePoint()
        {
            RenderObjectBase.__eventBaseModifiedClass += StaticInitializeClass;
        }

        /* Constructors =========================================================================*/
        public RotatePoint(int x, int y, int radius = DEFAULT_RADIUS, float rotation = 0,
                    AnimationDirection direction = AnimationDirection.Forward, ColorStyle style = ColorStyle.White, bool enabled = true)
            : base(x, y, x, y, style, CombineStyle.OR, AnimationStyle.PulseWave, direction, DecayPattern.None, 0, 0, enabled)
        {

            // Sets both the pending and the working copy so that changing the type does not count
            // as a pending change.
            _pendingSettings.ObjectType = _workingSettings.ObjectType = RenderObjectType.RotatePoint;

            Validator = new RotatePointValidator((int)RenderObjectBase.__width, (int)RenderObjectBase.__height, radius);

            _radius = (UInt64)radius;

            // F1 holds the radius; it sizes the templates and frames and drives RequiresReRender.
            _pendingSettings.F1 = _workingSettings.F1 = Convert.ToSingle(_radius);

            // Clamps both points before the operation is created, so its squares start inside the
            // canvas.
            CheckBounds();

            _cbo = new CombineBufferRotatePoint((int)_radius, _workingSettings.X1, _workingSettings.Y1, _workingSettings.X2, _workingSettings.Y2);
        }

        protected void CheckBounds()
        {
            int tempX = Validator.ValidateX1(_workingSettings.X1);
            int tempY = Validator.ValidateY1(_workingSettings.Y1);
            SetCoords1(tempX, tempY);

            tempX = Validator.ValidateX2(_workingSettings.X2);
            tempY = Validator.ValidateY2(_workingSettings.Y2);
            SetCoords2(tempX, tempY);

        }

        // Implement IDisposable.
        protected override void Dispose(bool disposing)
        {

            if (!disposed)
            {

                base.Dispose(disposing);
                disposed = true;

            }

        }

        // Initializes the operation to render with
        protected override CombineBufferOperation GetOperation()
        {
            // Points are clamped again on every render, because the settings may have changed
            // since construction.
            _cbo.DisplayX = Validator.ValidateX1(_workingSettings.X1);
            _cbo.DisplayY = Validator.ValidateY1(_workingSettings.Y1);
            _cbo.SourceX = Validator.ValidateX2(_workingSettings.X2);
            _cbo.SourceY = Validator.ValidateY2(_workingSettings.Y2);
            _cbo.Encoded = true;

            return _cbo;
        }

        protected override void Init()
        {
            StaticInitializeClass();

            base.Init();

        }

        protected override bool RequiresReRender()
        {

            // Only the direction or the radius change the transform tables; a moved point just
            // moves the squares.
            bool shouldReRender = _workingSettings.Direction != _pendingSettings.Direction
                            || _workingSettings.F1 != _pendingSettings.F1;

            return shouldReRender;
        }



        // Returns the render target to hilite the RenderObject
        public override void AddRenderTargets(List<Render.Target> list)
        {
            list.Add(new Render.ReticleTarget(this.PT1));
            list.Add(new Render.XTarget(this.PT2));
        }


        /// Below are functions that must be overridden for all child objects
        /// Additionally, there are cache specific temp variables that should be defined 
        /// to make this concise


        // Fix the cache reference based on the direction
        protected override void UpdateCacheReference()
        {
            if (_workingSettings.Direction == AnimationDirection.Forward)
                _cache = __rotateForwardDict128;
            else
                _cache = __rotateReverseDict128;
        }

        protected override void DisposeCache()
        {
        }

        // Settings based function that returns the correct buffer for this object
        protected override UnmanagedBuffer AllocateFrameBuffer(ulong width = 0, ulong height = 0, ulong depth = 4)
        {

            UnmanagedBuffer ubo = null;

            // A zero size asks for a square of side 2*radius-1 holding 4-byte ints, which is the
            // size of the transform table.
            if (width == 0 || height == 0 || depth == 0)
                ubo = new UnmanagedBuffer((2 * _radius - 1), (2 * _radius - 1), (ulong)4, false, 32);
            else
                ubo = new UnmanagedBuffer(width, height, depth, false, 32);

            return ubo;
        }

        // Returns true if the key and dictionary are obtained
        protected override bool DrawFrame(int frameNum, UnmanagedBuffer outBuffer, bool newAlloc)
        {

            // A frame is computed only into a newly allocated buffer; otherwise the cached
            // contents are used and false is returned.
            if (newAlloc)
            {

                CalculateFrame(frameNum);

                outBuffer.Copy(_frame);

            }

            return newAlloc;
        }

        protected override void DrawFirstFrameTemplate()
        {
            // Builds the shared angle templates; later calls at the same radius return at once.
            CalculateRotateAngles(Convert.ToInt32(_workingSettings.F1));

            if (_frame == null)
                _frame = AllocateFrameBuffer();
        }

        // RenderObjectBase interface drawing support
        /*============================================================================*/

        // Because the structure of this object are static, write a static method
        // to retrieve the proper buffer, instead of handling it inside DrawFrame

        protected static UnmanagedBuffer GetRotateTemplate(AnimationDirection direction)
        {
            if (direction == AnimationDirection.Forward)
                return __rotateTemplateForward;
            return __rotateTemplateReverse;
        }



        unsafe protected void CalculateFrame(int frameNum)
        {

            // Template entries hold 0 outside the circle and the pixel's angle inside it.
            float* t = (float*)GetRotateTemplate(_workingSettings.Direction).ptr;

            int* pr = (int*)_frame.ptr;

            // Use Ms Per Frame * 16 for number of ms in a full rotation
            float F = _frameAngle * (frameNum + 2);

            int radius = Convert.ToInt32(_workingSettings.F1);

            int delta = (2 * radius - 1);

            // Clear out the buffer
            _frame.Zero();

            int x, y, ndx = 0;

            int transCount = 0;

            // Layout: a total length, then for each run the number of pixels to skip, the number
            // to copy, and one source index per copied pixel, as read by DoOperationEncoded.
            int* pRowCount = (int*)_frame.ptr;
            int* pZero = pRowCount;
            pRowCount++;
            transCount++;

            int* pOneCount = pRowCount;
            pRowCount++;
            transCount++;

            int* pInterval = pRowCount;

            int zeroCount = 0;
            int oneCount = 0;

            bool newRow = true;


            for (y = radius - 1; y > -radius; y--)
            {

                for (x = -(radius - 1); x < (radius); x++)
                {
                    float d = t[ndx];

                    // Zero marks a pixel outside the circle; a run of such pixels is written only
                    // as a skip count.
                    if (d == 0)
                    {
                        if (newRow) { zeroCount++; }
                        else
                        {
                            newRow = true;
                            *pInterval = oneCount;
                            zeroCount = 1;

                            oneCount = 0;

                            // Count the beginning of the array for the zero pattern
                            pOneCount = pRowCount;
                            *pOneCount = 1;
                            pRowCount++;
                            transCount++;
                        }
                    }
                    else
                    {
                        if (!newRow) { oneCount++; }
                        else
                        {
                            newRow = false;
                            *pOneCount = zeroCount;
                            zeroCount = 0;

                            oneCount = 1;

                            pInterval = pRowCount;
                            *pInterval = 1;
                            pRowCount++;
                            transCount++;
                        }


                        // Turns this pixel's angle by the frame's rotation and takes the point at
                        // the same distance from the centre at the new angle.
                        d += F;

                        float hyp = __distances.Value(x, y);

                        int c = Convert.ToInt32(hyp * Math.Cos(d)) + radius - 1;
                        int s = Convert.ToInt32(hyp * Math.Sin(d)) + radius - 1;
                        // Turns the rotated position into an index of a square delta wide; with
                        // radius 128, c=10 and s=2 give 10 + 255*2 = 520.
                        int padding = c + delta * s;

                        *pRowCount++ = padding;
                        transCount++;
                    }

                    ndx++;
                }
            }

            // Closes the last run so its skip count is written before the total length.
            if (newRow)
            {
                *pOneCount = zeroCount;
                pRowCount++;
                transCount++;
                *pRowCount = 0;
            }
            else
            {
                *pOneCount = zeroCount;
            }

            // Write the transform size to the beginning
            *pZero = transCount;

        }


        /// <summary>
        /// Calculates the first frame's angle and creates the rotatetemplate buffer
        /// </summary>
        /// <param name="radius"></param>
        unsafe protected static void CalculateRotateAngles(int radius)
        {
            // Kept while the radius stays the same; another radius needs templates of its size.
            if (__rotateTemplateForward != null && __rotateTemplateForward.Width == (ulong)(2 * radius - 1))
                return;
            RenderObjectBase.DisposeObject(__rotateTemplateForward);
            RenderObjectBase.DisposeObject(__rotateTemplateReverse);

            int tempDelta = (2 * radius - 1);

            // Start the offset at the upper left hand corner

            __rotateTemplateForward = new UnmanagedBuffer((ulong)tempDelta, (ulong)tempDelta, (ulong)4, false, 32);
            __rotateTemplateReverse = new UnmanagedBuffer((ulong)tempDelta, (ulong)tempDelta, (ulong)4, false, 32);
            int x, y;

            float* pF, pR;
            pF = (float*)__rotateTemplateForward.ptr;
            pR = (float*)__rotateTemplateReverse.ptr;

            __rotateTemplateForward.Zero();
            __rotateTemplateReverse.Zero();

            for (y = radius - 1; y > -radius; y--)
            {

                for (x = -(radius - 1); x < (radius); x++)
                {
                    if (__distances.Value(x, y) < radius)
                    {
                        // Points on the positive x axis get a tiny value instead of 0, so they are
                        // not taken for pixels outside the circle.
                        if (x >= 0 && y == 0)
                        {
                            *pF = 0.00001f;
                            *pR = 0.00001f;
                        }
                        else
                        {
                            *pF = __anglesFloat.ValueFloat(x, y);
                            *pR = __anglesFloat.ValueFloat(x, -y);
                        }
                    }

                    pF++;
                    pR++;
                }


            }
        }
    }
}
