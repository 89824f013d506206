/*
 * Checks what the program writes to disk: a still frame in several image formats, a video of the
 * animation cycle, and a project file that is saved, changed in the window and loaded back. xUnit
 * makes a new instance for each test, so the constructor gives each test its own empty temporary
 * folder and Dispose deletes it with everything in it. Each test opens a MainForm through App and
 * works inside Do on the window's thread. The video test reads the AVI bytes back afterwards on
 * the test thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Norvetix.Controls;
using Norvetix.Models;
using Norvetix.Render;
using Xunit;

namespace Norvetix.Tests
{
    public class FileTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so the folder name is unique for each
        /// test instance and tests never share files.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "norvetix-" + Guid.NewGuid().ToString("N"));

        public FileTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The recursive delete fails if any file in the folder is still open, which is why the
            // read-back bitmaps below sit in using blocks.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Only the first magic.Length bytes are compared, so a file passes as soon as its
        /// signature matches, whatever follows it.
        /// </summary>
        static bool StartsWith(byte[] data, params byte[] magic)
        {
            for (int i = 0; i < magic.Length; i++)
                if (data[i] != magic[i])
                    return false;
            return true;
        }

        [Fact]
        public void SaveImageWritesFormatByExtension()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    // Gamma 1 keeps the engine's own values, which the exact pixel checks further
                    // down depend on.
                    app.SetGamma(1.0m);
                    app.AddSource();
                    // Each key is a file name and each value is that format's well-known leading
                    // signature: 0x89 "PNG", "BM", JPEG's FF D8, "GIF8", and "II" 42 0 for
                    // little-endian TIFF. "frame.JPEG" checks that the extension is matched
                    // regardless of case.
                    var magic = new Dictionary<string, byte[]>
                    {
                        { "frame.png", new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' } },
                        { "frame.bmp", new byte[] { (byte)'B', (byte)'M' } },
                        { "frame.jpg", new byte[] { 0xFF, 0xD8 } },
                        { "frame.JPEG", new byte[] { 0xFF, 0xD8 } },
                        { "frame.gif", new byte[] { (byte)'G', (byte)'I', (byte)'F', (byte)'8' } },
                        { "frame.tiff", new byte[] { (byte)'I', (byte)'I', 42, 0 } },
                        // An unknown extension is saved as JPEG.
                        { "frame.tif", new byte[] { 0xFF, 0xD8 } },
                    };
                    foreach (var entry in magic)
                    {
                        string path = Path.Combine(_folder, entry.Key);
                        // The same current frame is saved again under each name, so only the
                        // extension decides the format.
                        RenderEngine.engine.PersistCurrentFrame(path);
                        Assert.True(StartsWith(File.ReadAllBytes(path), entry.Value), entry.Key);
                    }

                    // The icon has no entry in the signature table. It is checked only by loading
                    // it back below.
                    string icon = Path.Combine(_folder, "frame.ico");
                    RenderEngine.engine.PersistCurrentFrame(icon);
                    // PNG and BMP are lossless, so their pixels must keep the frame's values
                    // exactly, and the icon is held to the same values. ToArgb also compares
                    // alpha, so every pixel must be fully opaque.
                    foreach (string name in new[] { "frame.png", "frame.bmp", "frame.ico" })
                    {
                        using (var saved = new Bitmap(Path.Combine(_folder, name)))
                        {
                            // 800x800 is the plate size the window opens with, as MainWindowTests
                            // also checks.
                            Assert.Equal(new Size(800, 800), saved.Size);
                            // These are the blues that MainWindowTests reads from the live frame
                            // at gamma 1: 248 at (1,0) and 168 at (11,0).
                            Assert.Equal(Color.FromArgb(0, 0, 248).ToArgb(), saved.GetPixel(1, 0).ToArgb());
                            Assert.Equal(Color.FromArgb(0, 0, 168).ToArgb(), saved.GetPixel(11, 0).ToArgb());
                        }
                    }
                });
            }
        }

        [Fact]
        public void SaveVideoWritesUncompressedAviOfTheCycle()
        {
            using (var app = new App())
            {
                string path = Path.Combine(_folder, "video.avi");
                // The array is filled inside Do on the window's thread and read after the file is
                // written.
                Color[] top = new Color[64];
                app.Do(() =>
                {
                    app.SetGamma(1.0m);
                    var source = app.AddSource();
                    App.SetCoords(source, 10, 0);
                    // A 64x64 plate keeps each 24-bit frame at 64*64*3 = 12288 bytes.
                    App.Field<ToolStripComboBox>(app.Form, "toolStripSizeSelector").SelectedItem = "64x64";
                    // The top row of frame 5 is kept so it can be matched against the sixth frame
                    // chunk in the file.
                    for (int x = 0; x < 64; x++) top[x] = RenderEngine.engine.GetFrame(5).bmp.GetPixel(x, 0);
                    // 25 frames per second gives 1000000 / 25 = 40000 microseconds per frame, the
                    // value checked at offset 32.
                    RenderEngine.engine.PersistVideo(path, 25);
                });

                byte[] avi = File.ReadAllBytes(path);
                Func<int, string> code = offset => Encoding.ASCII.GetString(avi, offset, 4);
                // The numbers are read as little-endian, which is how RIFF stores them.
                Func<int, int> number = offset => BitConverter.ToInt32(avi, offset);
                // The offsets follow the fixed header layout: "hdrl" at 20, "avih" at 24 with its
                // data from 32, "strl" at 96, "strh" data from 108, "strf" data from 172, and
                // "movi" at 220, so frames start at 224.
                Assert.Equal("RIFF", code(0));
                Assert.Equal(avi.Length - 8, number(4));
                Assert.Equal("AVI ", code(8));
                Assert.Equal("hdrl", code(20));
                Assert.Equal("avih", code(24));
                Assert.Equal(1000000 / 25, number(32));
                Assert.Equal(64, number(48));                      // frames
                Assert.Equal(new[] { 64, 64 }, new[] { number(64), number(68) });
                Assert.Equal("strl", code(96));
                Assert.Equal("vids", code(108));
                // At offsets 128 to 140, scale 1, rate 25, start 0 and length 64 mean the video
                // holds 64 frames, which is the whole cycle.
                Assert.Equal(new[] { 1, 25, 0, 64 }, new[] { number(128), number(132), number(136), number(140) });
                Assert.Equal("strf", code(164));
                Assert.Equal(new[] { 40, 64, 64 }, new[] { number(172), number(176), number(180) });
                // 24 bits per pixel stores each pixel in 3 bytes, in blue, green, red order.
                Assert.Equal(24, BitConverter.ToInt16(avi, 186));
                Assert.Equal(0, number(188));                      // uncompressed
                Assert.Equal("movi", code(220));

                // 12288 is even, so no pad byte follows a chunk and each chunk spans 8 + 12288
                // bytes. A row is 64*3 = 192 bytes, a multiple of 4, so rows carry no padding
                // either.
                const int frameBytes = 64 * 64 * 3;
                int at = 224;
                for (int n = 0; n < 64; n++, at += 8 + frameBytes)
                {
                    Assert.Equal("00db", code(at));
                    Assert.Equal(frameBytes, number(at + 4));
                }
                // Rows are stored bottom-up: the frame's top row comes last.
                int row = 224 + 5 * (8 + frameBytes) + 8 + 63 * 64 * 3;
                for (int x = 0; x < 64; x++)
                    Assert.Equal(top[x], Color.FromArgb(avi[row + 3 * x + 2], avi[row + 3 * x + 1], avi[row + 3 * x]));

                // After the loop, at points just past the 64th chunk, which is where idx1 begins.
                Assert.Equal("idx1", code(at));
                Assert.Equal(64 * 16, number(at + 4));
                // Each entry takes 16 bytes, and the index ends the file.
                Assert.Equal(avi.Length, at + 8 + 64 * 16);
                Assert.Equal("00db", code(at + 8 + 63 * 16));
                // Entry fields sit at +0 code, +4 flags, +8 offset and +12 length. Offsets count
                // from the "movi" code at 220, so the first frame's chunk at 224 is 4, and the
                // last is 4 + 63 * 12296.
                Assert.Equal(4 + 63 * (8 + frameBytes), number(at + 8 + 63 * 16 + 8));
            }
        }

        [Fact]
        public void ProjectFileRestoresSizeGammaAndSources()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    var selector = App.Field<ToolStripComboBox>(app.Form, "toolStripSizeSelector");
                    selector.SelectedItem = "640x640";
                    app.SetGamma(1.5m);
                    var first = app.AddSource();
                    App.SetCoords(first, 100, 50);
                    // One click turns the direction to Reverse, as the loaded panel's button text
                    // later shows.
                    App.Field<Button>(first, "buttonDirection").PerformClick();
                    // The sixth decay entry is expected to come back as a DecayAmount of 0.5.
                    App.Field<ComboBox>(first, "comboBoxDecay").SelectedIndex = 5;
                    var second = app.AddSource();
                    App.SetCoords(second, 300, 200);
                    App.Field<ComboBox>(second, "comboBoxColor").SelectedValue = ColorStyle.Pink;
                    App.Field<ComboBox>(second, "comboBoxCombine").SelectedValue = CombineStyle.Max;
                    App.Field<ComboBox>(second, "comboBoxAnimation").SelectedValue = AnimationStyle.BinaryPulseWave;
                    var third = app.AddSource();
                    App.SetCoords(third, 600, 600);
                    App.Field<CheckBox>(third, "checkBoxEnabled").Checked = false;
                    App.Field<ComboBox>(third, "comboBoxAnimation").SelectedValue = AnimationStyle.BinaryPinwheelWave;
                    // Row 120 is sampled at the saved size and gamma, so matching it after the
                    // load shows that rendering, not only the settings, is restored.
                    var row = new Color[640];
                    for (int x = 0; x < 640; x++) row[x] = app.Pixel(x, 120);

                    string path = Path.Combine(_folder, "project.vib");
                    App.Call(app.Form, "SaveProjectToFile", path);
                    // Size, gamma and the list of sources are all changed after the save, so every
                    // check below can only pass through the load.
                    selector.SelectedItem = "800x800";
                    app.SetGamma(0.5m);
                    App.Field<Button>(second, "buttonClose").PerformClick();
                    // Four sources, the third focused, are cleared before the load.
                    var focused = app.AddSource();
                    app.AddSource();
                    // The handler is called directly, so focus is set without the window having
                    // input focus.
                    app.Tools.RenderObjectControl_GotFocus(focused, EventArgs.Empty);

                    App.Call(app.Form, "LoadProjectFromFile", path);
                    Assert.Equal("640x640", selector.SelectedItem);
                    Assert.Equal(1.5m, App.Field<NumericUpDown>(app.Form, "numericUpDownGamma").Value);
                    // Three sources, not seven, means the load replaces the existing panels
                    // instead of adding to them.
                    Assert.Equal(3, app.Sources.Count);
                    var points = new List<PulsePoint>();
                    // The panels come back in their saved order, each giving the PulsePoint it
                    // edits.
                    foreach (RenderObjectControl source in app.Sources)
                        points.Add((PulsePoint)source.GetRenderObject());
                    // The fields not set in the window are expected at their defaults: Blue, OR,
                    // PulseWave, Forward and a decay of 0.
                    Assert.Equal(new object[] { 100, 50, ColorStyle.Blue, CombineStyle.OR, AnimationStyle.PulseWave, AnimationDirection.Reverse, 0.5f, true },
                        new object[] { points[0].X, points[0].Y, points[0].Color, points[0].Combine, points[0].Animation, points[0].Direction, points[0].DecayAmount, points[0].Enabled });
                    Assert.Equal(new object[] { 300, 200, ColorStyle.Pink, CombineStyle.Max, AnimationStyle.BinaryPulseWave, AnimationDirection.Forward, 0f, true },
                        new object[] { points[1].X, points[1].Y, points[1].Color, points[1].Combine, points[1].Animation, points[1].Direction, points[1].DecayAmount, points[1].Enabled });
                    Assert.Equal(new object[] { 600, 600, false }, new object[] { points[2].X, points[2].Y, points[2].Enabled });
                    Assert.Equal("Reverse", App.Field<Button>(app.Sources[0], "buttonDirection").Text);
                    Assert.False(App.Field<CheckBox>(app.Sources[2], "checkBoxEnabled").Checked);
                    Assert.Equal(AnimationStyle.BinaryPinwheelWave, App.Field<ComboBox>(app.Sources[2], "comboBoxAnimation").SelectedValue);
                    // Clicking the loaded panel changes points[2], so each panel edits the very
                    // object the engine renders.
                    App.Field<Button>(app.Sources[2], "buttonDirection").PerformClick();
                    Assert.Equal(new object[] { AnimationStyle.BinaryPinwheelWave, AnimationDirection.Reverse }, new object[] { points[2].Animation, points[2].Direction });
                    for (int x = 0; x < 640; x++)
                        Assert.Equal(row[x], app.Pixel(x, 120));
                });
            }
        }
    }
}
