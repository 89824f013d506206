/*
 * Checks the main window's behaviour: the layout at start, playback on the timer and stepping
 * through frames, the frame-rate test and box, dragging a source on the plate, resizing, gamma and
 * the cache reset. Each test opens its own MainForm through App and acts inside Do on that
 * window's thread. Private fields are read and handlers are called by reflection. Results are
 * checked on the engine's current frame or the plate's controls. Waits for the timer happen on the
 * test thread between Do calls, so the window's thread stays free to run ticks.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Norvetix.Controls;
using Norvetix.Models;
using Norvetix.Render;
using Xunit;

namespace Norvetix.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartShowsToolsPanelAndWhitePlate()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    Assert.True(app.Tools.Visible);
                    Assert.Equal("Add Object", App.Field<Button>(app.Tools, "buttonAdd").Text);
                    Assert.True(App.Field<SimpleMediaControl>(app.Tools, "simpleMediaControl").Visible);
                    Assert.True(App.Field<Button>(app.Tools, "buttonResetCaches").Visible);
                    Assert.True(App.Field<ToolStrip>(app.Form, "toolStrip").Visible);
                    Assert.True(App.Field<StatusStrip>(app.Form, "statusStrip").Visible);
                    // With no source added, the plate's client area and the engine's frame are
                    // both 800x800.
                    Assert.Equal(new Size(800, 800), app.Plate.ClientSize);

                    Bitmap frame = RenderEngine.engine.GetCurrentFrame().bmp;
                    Assert.Equal(new Size(800, 800), frame.Size);
                    // A step of 37 samples a 22 by 22 grid, from 0 to 777 on each axis, instead of
                    // all 640000 pixels.
                    for (int y = 0; y < 800; y += 37)
                        for (int x = 0; x < 800; x += 37)
                            Assert.Equal(Color.White.ToArgb(), frame.GetPixel(x, y).ToArgb());
                });
            }
        }

        /// <summary>
        /// This is the engine's private frame counter, read through reflection.
        /// </summary>
        static int FrameNumber()
        {
            return App.Field<int>(RenderEngine.engine, "_frameNum");
        }

        static string FrameRateLabel(App app)
        {
            return App.Field<StatusStrip>(app.Form, "statusStrip").Items["toolStripFrameRate"].Text;
        }

        [Fact]
        public void PlaybackRunsOnTimerAndStepsFrames()
        {
            using (var app = new App())
            {
                SimpleMediaControl media = null;
                app.Do(() =>
                {
                    app.SetGamma(1.0m);
                    app.AddSource();
                    media = App.Field<SimpleMediaControl>(app.Tools, "simpleMediaControl");
                    App.Field<Button>(media, "buttonPlay").PerformClick();
                });
                // The sleep runs outside Do, so the window's thread is free to run timer ticks.
                // Sleeping inside Do would block those ticks and leave the frame at 0.
                Thread.Sleep(700);
                int paused = 0;
                app.Do(() =>
                {
                    Assert.True(FrameNumber() > 0);
                    Assert.True(float.Parse(FrameRateLabel(app)) > 0);
                    App.Field<Button>(media, "buttonPause").PerformClick();
                    paused = FrameNumber();
                });
                // If pausing stopped the timer, the frame number recorded above cannot change
                // during this wait.
                Thread.Sleep(200);
                app.Do(() =>
                {
                    Assert.Equal(paused, FrameNumber());
                    App.Field<Button>(media, "buttonBegin").PerformClick();
                    Assert.Equal(0, FrameNumber());
                    // At frame 0 the pixel at (1,0) is 248. After Next it is 255, and 248 has
                    // moved to (2,0), one pixel further for one frame.
                    Assert.Equal(248, app.Pixel(1, 0).B);
                    App.Field<Button>(media, "buttonNext").PerformClick();
                    Assert.Equal(1, FrameNumber());
                    Assert.Equal(255, app.Pixel(1, 0).B);
                    Assert.Equal(248, app.Pixel(2, 0).B);
                    App.Field<Button>(media, "buttonPrev").PerformClick();
                    // Prev from frame 0 wraps to the cycle's last frame, as End does.
                    App.Field<Button>(media, "buttonPrev").PerformClick();
                    // 63 is the last frame of the 64-frame cycle, where (1,0) reads 240.
                    Assert.Equal(63, FrameNumber());
                    Assert.Equal(240, app.Pixel(1, 0).B);
                    App.Field<Button>(media, "buttonBegin").PerformClick();
                    App.Field<Button>(media, "buttonEnd").PerformClick();
                    Assert.Equal(63, FrameNumber());

                    App.Field<Button>(media, "buttonPlay").PerformClick();
                    App.Field<Button>(media, "buttonStop").PerformClick();
                    // Stop right after Play must leave the timer disabled.
                    Assert.False(App.Field<System.Windows.Forms.Timer>(app.Form, "_timer").Enabled);
                });
            }
        }

        [Fact]
        public void FrameRateTestShowsRateUntilPressedAgain()
        {
            using (var app = new App())
            {
                Button toggle = null;
                app.Do(() =>
                {
                    app.AddSource();
                    toggle = App.Field<Button>(app.Form, "buttonToggleFrameRateTest");
                    toggle.PerformClick();
                    // _testingFrameRate is a public field, so it is read without reflection.
                    Assert.True(app.Form._testingFrameRate);
                });
                Thread.Sleep(1500);
                app.Do(() =>
                {
                    float rate = float.Parse(FrameRateLabel(app));
                    // A rate computed over no elapsed time would parse as infinity or NaN, and the
                    // label text is shown if it does.
                    Assert.False(float.IsInfinity(rate) || float.IsNaN(rate), FrameRateLabel(app));
                    Assert.True(rate > 0);
                    toggle.PerformClick();
                    Assert.False(app.Form._testingFrameRate);
                    // Ending the test puts the timer interval at 33 ms.
                    Assert.Equal(33, App.Field<System.Windows.Forms.Timer>(app.Form, "_timer").Interval);
                });
            }
        }

        [Fact]
        public void FrameRateBoxSetsTimerInterval()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    var box = App.Field<NumericUpDown>(app.Form, "numericUpDownFrameRate");
                    var timer = App.Field<System.Windows.Forms.Timer>(app.Form, "_timer");
                    box.Value = 10;
                    // A rate of 10 gives 66 ms and a rate of 50 gives 13 ms, so a higher rate
                    // gives a shorter interval.
                    Assert.Equal(66, timer.Interval);
                    box.Value = 50;
                    Assert.Equal(13, timer.Interval);
                });
            }
        }

        [Fact]
        public void DraggingOnPlateMovesFocusedSource()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    app.SetGamma(1.0m);
                    // The first source is disabled and parked at 30,40, so any movement of it
                    // would show that the drag reached the wrong source.
                    var other = app.AddSource();
                    App.SetCoords(other, 30, 40);
                    App.Field<CheckBox>(other, "checkBoxEnabled").Checked = false;
                    // The source added last is the focused one, and the drag is expected to move
                    // it.
                    var focused = app.AddSource();
                    var plate = app.Plate;
                    var mouse = App.Field<ToolStripStatusLabel>(app.Form, "toolStripStatusLabelMouseCoords");

                    // Calling the handlers by reflection with built mouse arguments needs no real
                    // pointer or screen position.
                    App.Call(plate, "PlateForm_MouseDown", plate, new MouseEventArgs(MouseButtons.Left, 1, 250, 300, 0));
                    App.Call(plate, "PlateForm_MouseMove", plate, new MouseEventArgs(MouseButtons.Left, 0, 260, 310, 0));
                    Assert.Equal("Mouse: 260,310", mouse.Text);
                    var point = (PulsePoint)focused.GetRenderObject();
                    Assert.Equal(new Point(260, 310), new Point(point.X, point.Y));
                    Assert.Equal(260, App.Field<NumericUpDown>(focused, "numericUpDownX").Value);
                    // 248 one pixel right of the new position shows that the frame was redrawn
                    // with the source moved.
                    Assert.Equal(248, app.Pixel(261, 310).B);

                    // Coordinates outside the plate are clamped to 0..799: 900 becomes 799 and -20
                    // becomes 0, for both the label and the source.
                    App.Call(plate, "PlateForm_MouseMove", plate, new MouseEventArgs(MouseButtons.Left, 0, 900, -20, 0));
                    Assert.Equal("Mouse: 799,0", mouse.Text);
                    Assert.Equal(new Point(799, 0), new Point(point.X, point.Y));

                    App.Call(plate, "PlateForm_MouseUp", plate, new MouseEventArgs(MouseButtons.Left, 1, 799, 0, 0));
                    // After MouseUp, a move with no button only updates the label.
                    App.Call(plate, "PlateForm_MouseMove", plate, new MouseEventArgs(MouseButtons.None, 0, 100, 100, 0));
                    Assert.Equal("Mouse: 100,100", mouse.Text);
                    Assert.Equal(new Point(799, 0), new Point(point.X, point.Y));
                    var still = (PulsePoint)other.GetRenderObject();
                    Assert.Equal(new Point(30, 40), new Point(still.X, still.Y));
                });
            }
        }

        [Fact]
        public void SizeBoxResizesPlateAndKeepsSourcesInside()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    app.SetGamma(1.0m);
                    var source = app.AddSource();
                    // 700,700 lies outside both smaller sizes, so each resize must pull the source
                    // in to size - 1: 639 at 640, then 255 at 256.
                    App.SetCoords(source, 700, 700);
                    var selector = App.Field<ToolStripComboBox>(app.Form, "toolStripSizeSelector");
                    var point = (PulsePoint)source.GetRenderObject();

                    foreach (int size in new[] { 640, 256 })
                    {
                        selector.SelectedItem = size + "x" + size;
                        Assert.Equal(new Size(size, size), app.Plate.ClientSize);
                        Assert.Equal(new Size(size, size), RenderEngine.engine.GetCurrentFrame().bmp.Size);
                        Assert.Equal(new Point(size - 1, size - 1), new Point(point.X, point.Y));
                        Assert.Equal(size - 1, App.Field<NumericUpDown>(source, "numericUpDownX").Maximum);
                        // The pixel at the source's own position reads 240 at both sizes.
                        Assert.Equal(240, app.Pixel(size - 1, size - 1).B);
                    }
                });
            }
        }

        [Fact]
        public void GammaBoxSetsPlateGamma()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    app.SetGamma(1.0m);
                    app.AddSource();
                    var raw = new int[40];
                    // The first 40 blues of row 0 at gamma 1 are the raw values that each gamma is
                    // applied to.
                    for (int x = 0; x < 40; x++) raw[x] = app.Pixel(x, 0).B;

                    foreach (double gamma in new[] { 2.0, 0.5 })
                    {
                        app.SetGamma((decimal)gamma);
                        for (int x = 0; x < 40; x++)
                            Assert.InRange(app.Pixel(x, 0).B - 255 * Math.Pow(raw[x] / 255.0, gamma), -1.0, 1.0);
                    }
                });
            }
        }

        [Fact]
        public void ResetCachesRebuildsTablesAndFrames()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    app.SetGamma(1.0m);
                    app.AddSource();
                    // __distances is a private static table on RenderObjectBase.
                    var distances = typeof(RenderObjectBase).GetField("__distances", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                    object table = distances.GetValue(null);
                    LockableBitmap frame = RenderEngine.engine.GetCurrentFrame();

                    App.Field<Button>(app.Tools, "buttonResetCaches").PerformClick();
                    // NotSame shows that the reset builds a new table object rather than refilling
                    // the old one.
                    Assert.NotSame(table, distances.GetValue(null));
                    LockableBitmap rebuilt = RenderEngine.engine.GetCurrentFrame();
                    // The reset also builds a new frame object, with the same pixel values as
                    // before: 248 at (1,0) and 168 at (11,0).
                    Assert.NotSame(frame, rebuilt);
                    Assert.Equal(248, rebuilt.bmp.GetPixel(1, 0).B);
                    Assert.Equal(168, rebuilt.bmp.GetPixel(11, 0).B);
                });
            }
        }
    }
}
