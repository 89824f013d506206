/*
 * Precomputed UInt16 tables indexed by offsets (x, y). DistanceTable holds the rounded-up
 * Euclidean distance, and AngleTable holds the angle scaled so that a full turn spans 0 to 65535.
 * The base constructor allocates an UnmanagedBuffer and calls virtual SetGrid, so each subclass
 * fills its table before the subclass constructor body runs. Only the subclasses point _ptr at the
 * buffer. Reads go through _ptr with row stride _width and without bounds checks.
 */
using System;

namespace Norvetix.Models
{
    public class LookupTable : IDisposable
    {
        public UnmanagedBuffer grid;

        protected int _width;

        protected int _height;

        protected int _depth;

        protected unsafe UInt16* _ptr;

        protected bool disposed;

        public int Width { get { return this._width; } }
        public int Height { get { return this._height; } }
        public int Count { get { return this._width * this._height; } }
        public int Depth { get { return this._depth; } }

        public LookupTable(int width, int height)
        {
            this._width = width;
            this._height = height;
            this._depth = 2;
            // The buffer is one larger in each direction, but the fill and every read use stride
            // _width and cover only the first width*height entries.
            this.grid = new UnmanagedBuffer(width + 1, height + 1, this._depth, false, 16);

            this.SetGrid();
        }

        ~LookupTable()
        {
            Dispose(false);
        }

        /// <summary>
        /// On the finalizer path the managed grid object is left alone. The disposed flag turns
        /// repeat calls into no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Release unmanaged resources
                if (disposing && grid != null)
                {
                    grid.Dispose();
                    grid = null;
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual unsafe UInt16 Value(int x, int y)
        {
            // x must be in [0, width) and y in [0, height); nothing checks this.
            return this._ptr[y * this._width + x];
        }

        /// <summary>
        /// Keeps the high byte: 0x1234 gives 0x12, and 300 gives 1.
        /// </summary>
        public virtual byte Value8(int x, int y)
        {
            var t = this.Value(x, y);
            t /= 256;
            return (byte)t;
        }

        public virtual unsafe UInt16 Value(int index)
        {
            return this._ptr[index];
        }

        /// <summary>
        /// A flat row-major index, y * width + x, the same as Value(index).
        /// </summary>
        public virtual unsafe UInt16 this[int index]
        {
            get
            {
                return this._ptr[index];
            }
        }

        protected virtual void SetGrid()
        {
            return;
        }

        /// <summary>
        /// Uses the absolute differences, so point order does not matter. For example, (3,10) and
        /// (7,4) read the entry at (4,6). AngleTable does not override this overload, so there it
        /// returns a first-quadrant angle.
        /// </summary>
        public virtual unsafe UInt16 Value(int x0, int y0, int x1, int y1)
        {
            var x = x0 - x1;
            var y = y0 - y1;
            x = x >= 0 ? x : -x;
            y = y >= 0 ? y : -y;
            return this._ptr[y * this._width + x];
        }
    }

    public class DistanceTable : LookupTable
    {
        public DistanceTable(int width, int height) : base(width, height)
        {
        }

        protected override unsafe void SetGrid()
        {
            this._ptr = (UInt16*)this.grid.ptr;
            var index = 0;

            //per column
            for (var y = 0; y < this._height; ++y)
            {
                var yq = y * y;

                //per row
                for (var x = 0; x < this._width; ++x)
                {
                    //apply x*x and y*y and mix
                    var xq = x * x;
                    // Rounds up: (3,4) gives 5, and (1,1) gives sqrt(2) ≈ 1.414, stored as 2. A
                    // diagonal longer than 65535 would make Convert.ToUInt16 throw
                    // OverflowException.
                    var r = Math.Ceiling(Math.Sqrt(yq + xq));
                    this._ptr[index++] = Convert.ToUInt16(r);
                }
            }
        }
    }

    public class AngleTable : LookupTable
    {
        public AngleTable(int width, int height) : base(width, height)
        {
        }

        /// <summary>
        /// Maps each quadrant onto the first-quadrant table by swapping or negating the
        /// coordinates, then adds a quarter, half or three quarters of a turn. For example, (-1,0)
        /// reads entry (0,1), which is 16383 for 90°; adding 16383 gives 32766, about 180°. Because
        /// quadrants swap x and y, |x| and |y| must each be below both the width and the height.
        /// </summary>
        public override unsafe UInt16 Value(int x, int y)
        {
            UInt16 val = 0;

            if (y >= 0)
            {
                if (x >= 0)
                {
                    val = this._ptr[y * this._width + x];
                }
                else
                {
                    val = this._ptr[(-x) * this._width + y];
                    val += 16383;
                }
            }
            else
            {
                if (x < 0)
                {
                    val = this._ptr[(-y) * this._width + (-x)];
                    val += 32767;
                }
                else
                {
                    val = this._ptr[x * this._width + (-y)];
                    val += 49151;
                }
            }
            return val;
        }

        protected override unsafe void SetGrid()
        {
            // Atan2(1,0) is π/2, so convert is 65535 / 2π, the number of units per radian, and the
            // first quadrant spans 0 to 16383.
            var convert = Convert.ToDouble(UInt16.MaxValue) / Math.Atan2(1, 0) / 4;
            this._ptr = (UInt16*)this.grid.ptr;
            var index = 0;

            //per column
            for (float y = 0; y < this._height; ++y)
            {
                //per row
                for (float x = 0; x < this._width; ++x)
                {
                    var angle = Math.Atan2(y, x) * convert;
                    // The cast truncates: (1,1) gives π/4 × convert = 8191.875, stored as 8191.
                    this._ptr[index++] = (UInt16)angle;
                }
            }
        }
    }
}
