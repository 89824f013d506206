/*
 * Precomputes first-quadrant atan2 angles in a grid indexed y*width+x. Angle queries for any sign
 * of x and y are answered by swapping and negating the coordinates into that quadrant and adding a
 * quarter-turn offset. AngleTableScaled stores a full turn as 0..65535 in 16-bit entries, while
 * AngleTableFloat stores radians.
 */
using System.Runtime.CompilerServices;
using System;
using MyExtensions;

namespace Norvetix.Models
{
    public class AngleTableScaled : LookupTable
    {

        public AngleTableScaled(int width, int height)
          : base(width, height, 2)
        {
        }

        unsafe public override UInt16 Value(int x, int y)
        {

            UInt16 tt = 0;

            // Example: (-3, 2) reads row 3, column 2, whose stored angle atan2(3, 2) plus a
            // quarter turn is the angle of (-3, 2). The magnitudes of x and y must stay inside the
            // grid.
            if (y >= 0)
            {
                if (x >= 0)
                    tt = _ptr[y * _width + x];
                else
                {
                    tt = _ptr[-x * _width + y];
                    tt = (UInt16)(tt + 16383);
                }
            }
            else
            {
                if (x < 0)
                {
                    tt = _ptr[-y * _width + -x];
                    tt = (UInt16)(tt + 32767);
                }
                else
                {
                    tt = _ptr[x * _width + -y];
                    tt = (UInt16)(tt + 49151);
                }
            }

            return tt;
        }

        protected override unsafe void SetGrid()
        {

            // 65535 / (π/2) / 4 is 65535 / 2π, so a quarter turn is about 16383.75 steps. The
            // offsets 16383, 32767 and 49151 above truncate its multiples.
            double rads = (Convert.ToDouble(UInt16.MaxValue) / Math.Atan2(1, 0)) / 4;

            _ptr = (ushort*)grid.ptr;
            int ndx = 0;
            for (float y = 0; y < _height; y++)
            {
                for (float x = 0; x < _width; x++)
                {
                    double rct = Math.Atan2(y, x) * rads;
                    // The cast truncates, so 45° (8191.875) is stored as 8191.
                    _ptr[ndx++] = (ushort)rct;
                }
            }
        }


    }

    public class AngleTableFloat : LookupTable
    {

        /// <summary>
        /// Assigned only in SetGrid; before that runs, the quadrant offsets in ValueFloat are zero.
        /// </summary>
        float pi;

        public AngleTableFloat(int width, int height)
          : base(width, height, 4)
        {

        }

        unsafe public override float ValueFloat(int x, int y)
        {
            float tt = 0;
            if (y >= 0)
            {
                if (x >= 0)
                    tt = _ptrF[y * _width + x];
                else
                {
                    tt = _ptrF[-x * _width + y];
                    tt += pi / 2;
                }
            }
            else
            {
                if (x < 0)
                {
                    tt = _ptrF[-y * _width + -x];
                    tt += pi;
                }
                else
                {
                    tt = _ptrF[x * _width + -y];
                    tt += pi * 1.5f;
                }
            }

            return tt;
        }

        protected override unsafe void SetGrid()
        {
            pi = Convert.ToSingle(Math.PI);

            _ptrF = (float*)grid.ptr;
            int ndx = 0;
            for (float y = 0; y < _height; y++)
            {
                for (float x = 0; x < _width; x++)
                {
                    double d = (float)Math.Atan2(y, x);
                    _ptrF[ndx++] = Convert.ToSingle(d);
                }
            }
        }


    }
}
