/*
 * Holds inclusive coordinate bounds for a render object's two points and flags for which settings
 * it uses. Helpers pass each coordinate with its bounds to Utils.Range. SetDimensions fills the
 * bounds from an area, and the rotate variant narrows them so that a square of side 2*Radius-1
 * centred on either point stays inside the area.
 */
using System.Runtime.CompilerServices;
using System;

namespace Norvetix.Models
{
    public class RenderObjectValidator
    {
         
        // Manages restrictions
        public bool UsesPoint1 = true;
        public bool UsesPoint2 = false;
        public bool UsesAnimation = true;
        public bool UsesCombine = true;

        // Pt1 restrictions, inclusive
        public int MinX1;
        public int MaxX1;
        public int MinY1;
        public int MaxY1;

        // Pt2 restrictions, inclusive
        public int MinX2;
        public int MaxX2;
        public int MinY2;
        public int MaxY2;

        // Helper functions to validate values easier
        public int ValidateX1(int val)
        {
            return Utils.Range(MinX1, MaxX1, val);
        }
        public int ValidateY1(int val)
        {
            return Utils.Range(MinY1, MaxY1, val);
        }
        public int ValidateX2(int val)
        {
            return Utils.Range(MinX2, MaxX2, val);
        }
        public int ValidateY2(int val)
        {
            return Utils.Range(MinY2, MaxY2, val);
        }

        public virtual void SetDimensions(int x1, int y1, int x2, int y2)
        {
            MinX1 = MinX2 = x1;
            MinY1 = MinY2 = y1;
            // The upper bounds are one less than the given extent: 640 gives 639.
            MaxX1 = MaxX2 = x2 - 1;
            MaxY1 = MaxY2 = y2 - 1;
        }

        public virtual string Title(RenderObjectSettings settings)
        {
            return string.Empty;
        }
    }

    public class PulsePointValidator : RenderObjectValidator
    {


        public PulsePointValidator(int width = 0, int height = 0)
        {
            SetDimensions(0, 0, width, height);
        }

        public override string Title(RenderObjectSettings settings)
        {
            // For animation PulseWave at point 1 (10, 20), this gives "PulseWave (10,20)".
            return string.Format("{0} ({1},{2})", settings.Animation.ToString(), settings.X1, settings.Y1);
        }

    }

    public class RotatePointValidator : RenderObjectValidator
    {
        public int Radius;

        public RotatePointValidator(int width = 0, int height = 0, int radius = RotatePoint.DEFAULT_RADIUS)
        {
            // Radius is set before SetDimensions because the override reads it.
            Radius = radius;
            SetDimensions(0, 0, width, height);
            UsesPoint2 = true;
            UsesAnimation = false;
            UsesCombine = false;
        }

        public override void SetDimensions(int x1, int y1, int x2, int y2)
        {
            // With radius 128 and width 640, X runs 127..512, so window columns X-127 to X+127
            // stay within 0..639. The x1 and y1 arguments aren't used.
            MinX1 = MinX2 = Radius - 1;
            MinY1 = MinY2 = Radius - 1;
            MaxX1 = MaxX2 = x2 - Radius;
            MaxY1 = MaxY2 = y2 - Radius;
        }

        public override string Title(RenderObjectSettings settings)
        {
            return string.Format("{0} ({1},{2})", settings.ObjectType.ToString(), settings.X1, settings.Y1);
        }
    }
}
