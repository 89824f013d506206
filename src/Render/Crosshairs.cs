/*
 * Draws marker overlays on a Graphics surface. A reticle is four short ticks around a point plus a
 * circle; the other marker is the same four ticks with no circle. Each marker is drawn as a thick
 * black stroke with a thin white stroke on top, or a red one for the highlighted point. Target and
 * its two subclasses carry a point, and their runtime type chooses the marker in DrawTargets,
 * while DrawPoints draws plain points as reticles. Every draw call reuses shared scratch point
 * fields and the three pens made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Norvetix.Render
{
    //
    // class to store targets in images
    //
    public class Target {
        public Point Pt;

        public Target(int x, int y) {
            Pt = new Point(x, y);
        }
        public Target(Point pt) {
            Pt = pt;
        }
    }
    /// <summary>
    /// These subclasses add no data; their type alone tells DrawTargets which marker to draw.
    /// </summary>
    public class ReticleTarget : Target {
        public ReticleTarget(int x, int y) : base(x, y) {
        }
        public ReticleTarget(Point pt) : base(pt) {
        }
    }
    public class XTarget : Target {
        public XTarget(int x, int y) : base(x, y) {
        }
        public XTarget(Point pt) : base(pt) {
        }
    }
    //
    // Display various types of markers on images
    //
    public class Crosshairs : IDisposable {
        //
        // store off and re-use
        //
        System.Drawing.Point _h1a;
        /// <summary>
        /// The h pairs are the left and right horizontal ticks and the v pairs the upper and lower
        /// vertical ticks; every draw call overwrites all of them before use, so they keep nothing
        /// between calls.
        /// </summary>
        System.Drawing.Point _h1b;
        System.Drawing.Point _h2a;
        System.Drawing.Point _h2b;
        System.Drawing.Point _v1a;
        System.Drawing.Point _v1b;
        System.Drawing.Point _v2a;
        System.Drawing.Point _v2b;

        /// <summary>
        /// Pen A is the 3-pixel black underlay; B (white) and C (red) are the 1-pixel strokes drawn
        /// over it, with C marking the highlighted point.
        /// </summary>
        System.Drawing.Pen _penA = null;
        System.Drawing.Pen _penB = null;
        System.Drawing.Pen _penC = null;

        public Crosshairs() {
            _penA = new System.Drawing.Pen(Color.Black, 3.0f);
            _penB = new System.Drawing.Pen(Color.White, 1.0f);
            _penC = new System.Drawing.Pen(Color.Red, 1.0f);
            _penA.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            _penB.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            _penC.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        }
        public void DrawReticle(System.Drawing.Graphics gr, Rectangle rect, Point pt, Boolean special=false) {
            // Ticks are clamped only at 0 and at rect.Width/Height, so rect's X and Y are ignored.
            // For pt (100, 50) the horizontal ticks span x 86–96 and 106–116 at y 50, and the
            // vertical ticks span y 35–45 and 56–66 at x 101, leaving a gap at the centre.
            _h1a.X = Math.Max(pt.X-14,0);
            _h1b.X = Math.Max(pt.X-4,0);
            _h2a.X = Math.Min(pt.X+6,rect.Width);
            _h2b.X = Math.Min(pt.X+16,rect.Width);
            _h2a.Y = _h2b.Y = _h1b.Y = _h1a.Y = pt.Y;

            _v1a.Y = Math.Max(pt.Y-15,0);
            _v1b.Y = Math.Max(pt.Y-5,0);
            _v2a.Y = Math.Min(pt.Y+6,rect.Height);
            _v2b.Y = Math.Min(pt.Y+16,rect.Height);
            _v2a.X = _v2b.X = _v1a.X = _v1b.X = Math.Min(pt.X+1, rect.Width);

            System.Drawing.Pen p;

            // The black pass must come first so the thin pass lands on top and keeps a dark border
            // on any background.
            gr.DrawLine(_penA, _h1a, _h1b);
            gr.DrawLine(_penA, _h2a, _h2b);
            gr.DrawLine(_penA, _v1a, _v1b);
            gr.DrawLine(_penA, _v2a, _v2b);
            // The circle is not clamped: for pt (100, 50) its box runs x 91–111, y 40–60, and near
            // an edge it can extend past the image.
            gr.DrawEllipse(_penA, new Rectangle(pt.X-9, pt.Y-10, 20, 20));

            p = special ? _penC : _penB;
            gr.DrawLine(p, _h1a, _h1b);
            gr.DrawLine(p, _h2a, _h2b);
            gr.DrawLine(p, _v1a, _v1b);
            gr.DrawLine(p, _v2a, _v2b);
            gr.DrawEllipse(p, new Rectangle(pt.X-9, pt.Y-10, 20, 20));
        }
        /// <summary>
        /// Same tick geometry and two-pass order as DrawReticle, but with no circle.
        /// </summary>
        public void DrawX(System.Drawing.Graphics gr, Rectangle rect, Point pt, Boolean special = false) {
            _h1a.X = Math.Max(pt.X - 14, 0);
            _h1b.X = Math.Max(pt.X - 4, 0);
            _h2a.X = Math.Min(pt.X + 6, rect.Width);
            _h2b.X = Math.Min(pt.X + 16, rect.Width);
            _h2a.Y = _h2b.Y = _h1b.Y = _h1a.Y = pt.Y;

            _v1a.Y = Math.Max(pt.Y - 15, 0);
            _v1b.Y = Math.Max(pt.Y - 5, 0);
            _v2a.Y = Math.Min(pt.Y + 6, rect.Height);
            _v2b.Y = Math.Min(pt.Y + 16, rect.Height);
            _v2a.X = _v2b.X = _v1a.X = _v1b.X = Math.Min(pt.X + 1, rect.Width);

            System.Drawing.Pen p;

            gr.DrawLine(_penA, _h1a, _h1b);
            gr.DrawLine(_penA, _h2a, _h2b);
            gr.DrawLine(_penA, _v1a, _v1b);
            gr.DrawLine(_penA, _v2a, _v2b);

            p = special ? _penC : _penB;
            gr.DrawLine(p, _h1a, _h1b);
            gr.DrawLine(p, _h2a, _h2b);
            gr.DrawLine(p, _v1a, _v1b);
            gr.DrawLine(p, _v2a, _v2b);
        }

        // @brief   Draw targets, highlighting the special one
        //
        public void DrawTargets(System.Drawing.Graphics gr, Rectangle rect, System.Collections.Generic.List<Target> targets, Point special) {
            // A null list draws nothing, entries that are neither subclass are skipped, and every
            // target whose point equals special is highlighted.
            if (targets != null) {
                foreach (Target t in targets) {
                    if (t is ReticleTarget)
                        DrawReticle(gr, rect, t.Pt, t.Pt==special);
                    else if (t is XTarget)
                        DrawX(gr, rect, t.Pt, t.Pt == special);
                }
            }
        }
        //
        // Draw points in image
        //
        public void DrawPoints(System.Drawing.Graphics gr, Rectangle rect, System.Collections.Generic.List<System.Drawing.Point> points, Point special) {
            if (points != null) {
                foreach (System.Drawing.Point p in points) {
                    if ((special.X == p.X) && (special.Y == p.Y)) {
                        DrawReticle(gr, rect, p, true);
                    } else {
                        DrawReticle(gr, rect, p, false);
                    }
                }
            }
        }

        ~Crosshairs() {
            Dispose(false);
        }

        protected bool disposed = false;
        /// <summary>
        /// Only an explicit Dispose releases the pens; the finalizer passes false and only sets the
        /// flag. Later calls do nothing, and the pens are null after disposal, so drawing must
        /// stop.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!this.disposed) {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing) {
                    _penA.Dispose();
                    _penA = null;
                    _penB.Dispose();
                    _penB = null;
                    _penC.Dispose();
                    _penC = null;
                }
                // Note disposing has been done.
                disposed = true;
            }
        }

        public void Dispose() {
            Dispose(true);
            // Take yourself off the Finalization queue
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
    }
}
