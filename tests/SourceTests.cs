/*
 * Drives the running program through the App test helper: it adds pulse sources, changes their
 * controls through private fields, and reads pixels off the plate to check what was drawn. Each
 * test runs its steps inside app.Do and first sets gamma to 1.0, so pixel values can be checked
 * against the frame-0 formula in the class summary. Where only one channel is lit, colours are
 * read one channel at a time. A plate with no enabled source reads white.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Norvetix.Controls;
using Norvetix.Models;
using Xunit;

namespace Norvetix.Tests
{
    /// <summary>
    /// A source at X, Y draws its pulse wave's peak at (X + 1, Y). Frame 0 of a forward pulse
    /// holds 248 - 8d at distance d up to 31, then 7 + 8(d - 32) up to 63, and repeats every 64.
    /// </summary>
    public class SourceTests
    {
        [Fact]
        public void AddObjectDrawsBluePulseWave()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    app.SetGamma(1.0m);
                    // The first source sits at 0, 0, so its peak is at (1, 0).
                    app.AddSource();
                    Assert.Single(app.Sources);
                    // At distance 0 the peak, 248, is in blue only.
                    Assert.Equal(Color.FromArgb(0, 0, 248).ToArgb(), app.Pixel(1, 0).ToArgb());
                    // Distance 10 gives 248 - 80 = 168. Distance 31 falls to 0, and distance 32
                    // restarts at 7 on the rising half.
                    Assert.Equal(168, app.Pixel(11, 0).B);
                    Assert.Equal(0, app.Pixel(32, 0).B);
                    Assert.Equal(7, app.Pixel(33, 0).B);
                    // Distance 95 folds to 31 within the 64-pixel period, so the value is 0 again.
                    Assert.Equal(0, app.Pixel(96, 0).B);

                    var second = app.AddSource();
                    // At 95, 0 the second peak lands on (96, 0). At (1, 0), 95 away from the
                    // second source, that source gives 0, so the first source's 248 remains.
                    App.SetCoords(second, 95, 0);
                    Assert.Equal(2, app.Sources.Count);
                    Assert.Equal(248, app.Pixel(96, 0).B);
                    Assert.Equal(248, app.Pixel(1, 0).B);
                });
            }
        }

        [Fact]
        public void EditingSourceRedrawsPlate()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    app.SetGamma(1.0m);
                    var source = app.AddSource();
                    // After the move the peak follows to (301, 200), and the falling slope to
                    // (311, 200).
                    App.SetCoords(source, 300, 200);
                    Assert.Equal(248, app.Pixel(301, 200).B);
                    Assert.Equal(168, app.Pixel(311, 200).B);

                    // A colour change redraws at once: red lights only R, and yellow lights R and
                    // G with the same 248.
                    App.Field<ComboBox>(source, "comboBoxColor").SelectedValue = ColorStyle.Red;
                    Assert.Equal(Color.FromArgb(248, 0, 0).ToArgb(), app.Pixel(301, 200).ToArgb());
                    App.Field<ComboBox>(source, "comboBoxColor").SelectedValue = ColorStyle.Yellow;
                    Assert.Equal(Color.FromArgb(248, 248, 0).ToArgb(), app.Pixel(301, 200).ToArgb());

                    // Reversing changes the button text and the wave: at distances 0 and 10 the
                    // red channel now reads 0 and 80.
                    App.Field<Button>(source, "buttonDirection").PerformClick();
                    Assert.Equal("Reverse", App.Field<Button>(source, "buttonDirection").Text);
                    Assert.Equal(0, app.Pixel(301, 200).R);
                    Assert.Equal(80, app.Pixel(311, 200).R);

                    // A binary pulse gives only 0 or 255: 0 at distance 10 and 255 at distance 16.
                    App.Field<ComboBox>(source, "comboBoxAnimation").SelectedValue = AnimationStyle.BinaryPulseWave;
                    Assert.Equal(0, app.Pixel(311, 200).R);
                    Assert.Equal(255, app.Pixel(317, 200).R);

                    // A rotating wave's value follows the angle around the point, not the distance.
                    App.Field<ComboBox>(source, "comboBoxAnimation").SelectedValue = AnimationStyle.RotateWave;
                    Assert.Equal("Rotate Wave", App.Field<Label>(source, "labelControlType").Text);
                    // (311, 200) and (351, 200) lie on the same ray at distances 10 and 50 and
                    // must match. (301, 230) lies straight below, at a different angle.
                    Assert.Equal(app.Pixel(311, 200).R, app.Pixel(351, 200).R);
                    Assert.NotEqual(app.Pixel(311, 200).R, app.Pixel(301, 230).R);

                    App.Field<CheckBox>(source, "checkBoxEnabled").Checked = false;
                    // With the only source disabled, the plate shows its white background.
                    Assert.Equal(Color.White.ToArgb(), app.Pixel(301, 200).ToArgb());
                });
            }
        }

        [Fact]
        public void DecayDimsSourceWithDistance()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    app.SetGamma(1.0m);
                    var source = app.AddSource();
                    // Distances 0, 64 and 640 share the peak value.
                    Assert.Equal(248, app.Pixel(65, 0).B);
                    Assert.Equal(248, app.Pixel(641, 0).B);

                    // 100% takes away 255 * d / 1132 at distance d, 1132 being the plate's diagonal.
                    App.Field<ComboBox>(source, "comboBoxDecay").SelectedIndex = 10;
                    // At distance 0 the decay takes nothing away.
                    Assert.Equal(248, app.Pixel(1, 0).B);
                    // At 64, 255 * 64 / 1132 is about 14.4, so 248 - 14.4 gives about 233.6. The
                    // range allows for rounding.
                    Assert.InRange(app.Pixel(65, 0).B, 233, 235);
                    // At 640, 255 * 640 / 1132 is about 144.2, leaving about 103.8.
                    Assert.InRange(app.Pixel(641, 0).B, 103, 105);

                    // At index 0 the value at 640 is back to the full peak.
                    App.Field<ComboBox>(source, "comboBoxDecay").SelectedIndex = 0;
                    Assert.Equal(248, app.Pixel(641, 0).B);
                });
            }
        }

        /// <summary>
        /// Reference formulas for each combine style on one 0-255 channel. Add and Sub clamp to
        /// that range, Avg rounds halves up, and comparisons give 255 for true and 0 for false.
        /// Example: Avg(248, 63) = 312 / 2 = 156.
        /// </summary>
        static readonly Dictionary<CombineStyle, Func<int, int, int>> Operations = new Dictionary<CombineStyle, Func<int, int, int>>
        {
            { CombineStyle.OR, (a, b) => a | b },
            { CombineStyle.AND, (a, b) => a & b },
            { CombineStyle.XOR, (a, b) => a ^ b },
            { CombineStyle.Add, (a, b) => Math.Min(255, a + b) },
            { CombineStyle.Sub, (a, b) => Math.Max(0, a - b) },
            { CombineStyle.Avg, (a, b) => (a + b + 1) / 2 },
            { CombineStyle.Max, Math.Max },
            { CombineStyle.Min, Math.Min },
            { CombineStyle.EQ, (a, b) => a == b ? 255 : 0 },
            { CombineStyle.GT, (a, b) => a > b ? 255 : 0 },
            { CombineStyle.GTE, (a, b) => a >= b ? 255 : 0 },
            { CombineStyle.LT, (a, b) => a < b ? 255 : 0 },
            { CombineStyle.LTE, (a, b) => a <= b ? 255 : 0 },
        };

        [Fact]
        public void SourcesCombineByTheLaterSourcesStyle()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    app.SetGamma(1.0m);
                    var first = app.AddSource();
                    // The first source's style is set to AND to show it has no effect: the
                    // expected result depends only on the second, later source's style.
                    App.Field<ComboBox>(first, "comboBoxCombine").SelectedValue = CombineStyle.AND;
                    var second = app.AddSource();
                    // The second peak is at (41, 0), so over x 0 to 79 the two waves overlap at
                    // different phases.
                    App.SetCoords(second, 40, 0);

                    var a = new int[80];
                    var b = new int[80];
                    // Each source is drawn alone by disabling the other, its blue channel is
                    // recorded along the row, and then both are enabled again.
                    App.Field<CheckBox>(second, "checkBoxEnabled").Checked = false;
                    for (int x = 0; x < 80; x++) a[x] = app.Pixel(x, 0).B;
                    App.Field<CheckBox>(second, "checkBoxEnabled").Checked = true;
                    App.Field<CheckBox>(first, "checkBoxEnabled").Checked = false;
                    for (int x = 0; x < 80; x++) b[x] = app.Pixel(x, 0).B;
                    App.Field<CheckBox>(first, "checkBoxEnabled").Checked = true;

                    var combine = App.Field<ComboBox>(second, "comboBoxCombine");
                    // Every style the combo box offers must have a reference formula, with the
                    // counts matching.
                    Assert.Equal(Operations.Count, combine.Items.Count);
                    for (int i = 0; i < combine.Items.Count; i++)
                    {
                        combine.SelectedIndex = i;
                        var operation = Operations[(CombineStyle)combine.SelectedValue];
                        // Both sources are blue, so red and green are 0 in each, and the combined
                        // R and G are op(0, 0): 255 for EQ, 0 for OR.
                        int none = operation(0, 0);
                        for (int x = 0; x < 80; x++)
                        {
                            // Example at x = 1: a is 248, and b, 39 from the second source, is 7 +
                            // 8 * 7 = 63, so Add gives 255 and AND gives 56.
                            var expected = Color.FromArgb(255, none, none, operation(a[x], b[x]));
                            Assert.Equal(expected, app.Pixel(x, 0));
                        }
                    }
                });
            }
        }

        [Fact]
        public void DraggingPanelReordersAndClosingRemoves()
        {
            using (var app = new App())
            {
                app.Do(() =>
                {
                    app.SetGamma(1.0m);
                    // Both sources start at 0, 0, so their peaks coincide at (1, 0).
                    var blue = app.AddSource();
                    var red = app.AddSource();
                    App.Field<ComboBox>(red, "comboBoxColor").SelectedValue = ColorStyle.Red;
                    App.Field<ComboBox>(red, "comboBoxCombine").SelectedValue = CombineStyle.AND;
                    // blue, then red ANDed onto it: no channel is in both.
                    Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), app.Pixel(1, 0).ToArgb());

                    // The panel's private drag-over handler is called directly, with blue as
                    // sender and red as the dragged data.
                    var panel = (DraggableFlowLayoutPanel)blue.Parent;
                    var drag = new DragEventArgs(new DataObject(red), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
                    App.Call(panel, "RenderObject_DragOver", blue, drag);
                    // Dragging red over blue moves red in front of it.
                    Assert.Same(red, app.Sources[0]);
                    // Data from outside the program is ignored.
                    var text = new DragEventArgs(new DataObject("text"), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
                    App.Call(panel, "RenderObject_DragOver", red, text);
                    Assert.Same(red, app.Sources[0]);
                    // red, then blue ORed onto it.
                    Assert.Equal(Color.FromArgb(248, 0, 248).ToArgb(), app.Pixel(1, 0).ToArgb());

                    // Red's render object is captured before closing so that its handlers can be
                    // looked for afterwards.
                    var redPoint = red.GetRenderObject();
                    App.Field<Button>(red, "buttonClose").PerformClick();
                    Assert.Single(app.Sources);
                    // The closed source no longer follows size changes.
                    var resets = (Delegate)typeof(RenderObjectBase).GetField("__eventBaseModified", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    Assert.DoesNotContain(resets.GetInvocationList(), handler => handler.Target == redPoint);
                    // Only blue remains, drawn alone.
                    Assert.Equal(Color.FromArgb(0, 0, 248).ToArgb(), app.Pixel(1, 0).ToArgb());

                    // The context menu's delete removes the last source, and with none left the
                    // plate is white.
                    App.Field<ToolStripMenuItem>(blue, "deleteToolStripMenuItem").PerformClick();
                    Assert.Empty(app.Sources);
                    Assert.Equal(Color.White.ToArgb(), app.Pixel(1, 0).ToArgb());
                });
            }
        }
    }
}
