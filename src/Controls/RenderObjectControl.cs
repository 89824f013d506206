/*
 * Provides a WinForms panel for editing one render object, always handled as a PulsePoint, through
 * X/Y spinners, colour, combine, animation and decay drop-downs, a direction toggle button and a
 * "Use" checkbox. Each event handler pushes its new value to the held object through Modify,
 * SetCoords or SetEnable, and does nothing while no object is held. Load clears the held object
 * while the lists are bound and defaults are selected, so the selection events this raises cannot
 * overwrite it. It then copies the object's settings into the controls and puts the object back.
 * If no object was supplied, GetRenderObject builds a PulsePoint from the current control values
 * on its first call and caches it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Norvetix.Models;

namespace Norvetix.Controls
{
    public partial class RenderObjectControl : UserControl
    {
        /// <summary>
        /// The edited object, or null when none is held; every handler skips work while it is null,
        /// and the casts to PulsePoint below throw InvalidCastException for any other subclass.
        /// </summary>
        RenderObjectBase _object;
        /// <summary>
        /// Changes only in the checkbox handler. The designer sets Checked to true before wiring
        /// CheckedChanged, so this stays false until the checkbox state actually changes.
        /// </summary>
        public bool ObjectEnabled = false;

        /// <summary>
        /// With the default null argument nothing is stored, because SetRenderObject ignores null.
        /// </summary>
        public RenderObjectControl(RenderObjectBase obj = null)
        {
            InitializeComponent();

            // To enforce focus
            foreach (Control c in Controls)
            {
                // Labels never take focus themselves, so clicking a label calls Focus on the whole
                // user control instead.
                if (c is Label)
                {
                    c.MouseClick += (sender, e) => { Focus(); };
                }
            }

            SetRenderObject(obj);
        }

        private void RenderObjectControl_Load(object sender, EventArgs e)
        {
            SuspendLayout();

            // Clearing _object keeps the SelectedIndex and DataSource assignments below, which
            // raise SelectedIndexChanged, from pushing default values into a supplied object.
            RenderObjectBase backupObj = _object;
            _object = null;

            // DisplayMember and ValueMember bind to these anonymous Text/Value properties by name,
            // so SelectedValue returns the boxed enum that the handlers and GetRenderObject unbox.
            var colorStyles = new[]
            { 
                new { Text = ColorStyle.Blue.ToString(),        Value = ColorStyle.Blue },
                new { Text = ColorStyle.Green.ToString(),       Value = ColorStyle.Green },
                new { Text = ColorStyle.Red.ToString(),         Value = ColorStyle.Red },
                new { Text = ColorStyle.White.ToString(),       Value = ColorStyle.White },
                new { Text = ColorStyle.BlueGreen.ToString(),   Value = ColorStyle.BlueGreen },
                new { Text = ColorStyle.Pink.ToString(),        Value = ColorStyle.Pink },
                new { Text = ColorStyle.Yellow.ToString(),      Value = ColorStyle.Yellow },
            };

            comboBoxColor.DisplayMember = "Text";
            comboBoxColor.ValueMember = "Value";
            comboBoxColor.DataSource = colorStyles;
            comboBoxColor.SelectedIndex = 0;

            var combineStyles = new[]
            { 
                new { Text = CombineStyle.OR.ToString(),   Value = CombineStyle.OR },
                new { Text = CombineStyle.AND.ToString(),  Value = CombineStyle.AND },
                new { Text = CombineStyle.XOR.ToString(),  Value = CombineStyle.XOR },
                new { Text = CombineStyle.Add.ToString(),  Value = CombineStyle.Add },
                new { Text = CombineStyle.Sub.ToString(),  Value = CombineStyle.Sub },
                new { Text = CombineStyle.Avg.ToString(),  Value = CombineStyle.Avg },
                new { Text = CombineStyle.Max.ToString(),  Value = CombineStyle.Max },
                new { Text = CombineStyle.Min.ToString(),  Value = CombineStyle.Min },
                new { Text = CombineStyle.EQ.ToString(),   Value = CombineStyle.EQ },
                new { Text = CombineStyle.GT.ToString(),   Value = CombineStyle.GT },
                new { Text = CombineStyle.GTE.ToString(),  Value = CombineStyle.GTE },
                new { Text = CombineStyle.LT.ToString(),   Value = CombineStyle.LT },
                new { Text = CombineStyle.LTE.ToString(),  Value = CombineStyle.LTE },
            };

            comboBoxCombine.DisplayMember = "Text";
            comboBoxCombine.ValueMember = "Value";
            comboBoxCombine.DataSource = combineStyles;
            comboBoxCombine.SelectedIndex = 0;

            var animationStyles = new[]
            {
                new { Text = AnimationStyle.PulseWave.ToString(),           Value = AnimationStyle.PulseWave },
                new { Text = AnimationStyle.RotateWave.ToString(),          Value = AnimationStyle.RotateWave },
                new { Text = AnimationStyle.BinaryPulseWave.ToString(),     Value = AnimationStyle.BinaryPulseWave },
                new { Text = AnimationStyle.BinaryRotateWave.ToString(),    Value = AnimationStyle.BinaryRotateWave },
                new { Text = AnimationStyle.PinwheelWave.ToString(),        Value = AnimationStyle.PinwheelWave },
                new { Text = AnimationStyle.BinaryPinwheelWave.ToString(),  Value = AnimationStyle.BinaryPinwheelWave },
            };

            comboBoxAnimation.DisplayMember = "Text";
            comboBoxAnimation.ValueMember = "Value";
            comboBoxAnimation.DataSource = animationStyles;
            comboBoxAnimation.SelectedIndex = 0;

            // The Text entries must match the float formatted with "0%" when restoring. For
            // example, 0.25f formats as "25%", which is not in the list, so FindStringExact
            // returns -1.
            var decayStyles = new[]
            { 
                new { Text = "0%",      Value = 0.000f },
                new { Text = "10%",     Value = 0.100f },
                new { Text = "20%",     Value = 0.200f },
                new { Text = "30%",     Value = 0.300f },
                new { Text = "40%",     Value = 0.400f },
                new { Text = "50%",     Value = 0.500f },
                new { Text = "60%",     Value = 0.600f },
                new { Text = "70%",     Value = 0.700f },
                new { Text = "80%",     Value = 0.800f },
                new { Text = "90%",     Value = 0.900f },
                new { Text = "100%",    Value = 1.000f },
                new { Text = "125%",    Value = 1.250f },
                new { Text = "150%",    Value = 1.500f },
                new { Text = "175%",    Value = 1.750f },
                new { Text = "200%",    Value = 2.000f },
                new { Text = "250%",    Value = 2.500f },
                new { Text = "300%",    Value = 3.000f },
                new { Text = "400%",    Value = 4.000f },
                new { Text = "500%",    Value = 5.000f },
            };

            comboBoxDecay.DisplayMember = "Text";
            comboBoxDecay.ValueMember = "Value";
            comboBoxDecay.DataSource = decayStyles;
            comboBoxDecay.SelectedIndex = 0;

            // Animation Direction
            buttonDirection.Text = "Forward";
            // Tag always holds an AnimationDirection. GetRenderObject, the animation handler and
            // the toggle unbox it, so anything else stored there would throw.
            buttonDirection.Tag = AnimationDirection.Forward;

            numericUpDownX.Minimum = 0;
            numericUpDownY.Minimum = 0;

            // This must run before the spinner values are restored: NumericUpDown throws
            // ArgumentOutOfRangeException for a Value above its Maximum, and the designer leaves
            // the default Maximum in place.
            UpdateMaxXY();

            // Initialize by backup; a new object is created in GetRenderObject
            if (backupObj != null)
            {
                var point = (PulsePoint)backupObj;

                numericUpDownX.Value = point.X;
                numericUpDownY.Value = point.Y;
                checkBoxEnabled.Checked = point.Enabled;

                // FindString matches by prefix, unlike the exact searches below. For "BlueGreen"
                // it still finds index 4, because "Blue" does not start with "BlueGreen". For
                // "Blue", index 0 comes first.
                comboBoxColor.SelectedIndex = comboBoxColor.FindString(point.Color.ToString());
                comboBoxCombine.SelectedIndex = comboBoxCombine.FindStringExact(point.Combine.ToString());
                comboBoxAnimation.SelectedIndex = comboBoxAnimation.FindStringExact(point.Animation.ToString());
                SetAnimationDirectionButton(backupObj.Direction);
                comboBoxDecay.SelectedIndex = comboBoxDecay.FindStringExact(point.DecayAmount.ToString("0%"));

                // The object is restored only after every control is set, so none of the events
                // raised above modified it.
                _object = backupObj;
            }

            ResumeLayout();
        }

        /// <summary>
        /// Any style not listed leaves the title empty. This runs only from the animation handler
        /// while an object is held.
        /// </summary>
        private void SetTitle(AnimationStyle animationStyle)
        {
            string title = "";

            switch (animationStyle)
            {
                case AnimationStyle.BinaryPinwheelWave:     title = "Binary Pinwheel"; break;
                case AnimationStyle.BinaryPulseWave:        title = "Binary Pulse"; break;
                case AnimationStyle.BinaryRotateWave:       title = "Binary Rotate"; break;
                case AnimationStyle.PinwheelWave:           title = "Pinwheel"; break;
                case AnimationStyle.PulseWave:              title = "Pulse Wave"; break;
                case AnimationStyle.RotateWave:             title = "Rotate Wave"; break;
            }

            labelControlType.Text = title;
        }

        /// <summary>
        /// This creates the object lazily, once, with a Linear decay pattern, and calls Init only
        /// on that creation. Without a supplied object it needs Load to have run first: before
        /// that, SelectedValue and Tag are null, and unboxing null throws.
        /// </summary>
        public RenderObjectBase GetRenderObject()
        {
            if (_object == null)
            {
                int x = (int)numericUpDownX.Value;
                int y = (int)numericUpDownY.Value;

                var color = (ColorStyle)comboBoxColor.SelectedValue;
                var combineStyle = (CombineStyle)comboBoxCombine.SelectedValue;
                var animationStyle = (AnimationStyle)comboBoxAnimation.SelectedValue;
                var direction = (AnimationDirection)buttonDirection.Tag;
                var decayAmount = (float)comboBoxDecay.SelectedValue;

                _object = new PulsePoint(x, y, color, combineStyle, animationStyle, direction, DecayPattern.Linear, decayAmount);
                _object.Init();
            }

            return _object;
        }

        public void SetRenderObject(RenderObjectBase obj)
        {
            if (obj != null)
            {
                _object = obj;
            }
        }

        /// <summary>
        /// The maxima follow the shared RenderObjectBase dimensions. For example, a Width of 64
        /// gives an X maximum of 63. Each value is then recomputed with Utils.Range, using 0 and
        /// the new maximum.
        /// </summary>
        public void UpdateMaxXY()
        {
            numericUpDownX.Maximum = RenderObjectBase.Width - 1;
            numericUpDownY.Maximum = RenderObjectBase.Height - 1;

            numericUpDownX.Value = Utils.Range(0, (int)numericUpDownX.Maximum, (int)numericUpDownX.Value);
            numericUpDownY.Value = Utils.Range(0, (int)numericUpDownY.Maximum, (int)numericUpDownY.Value);
        }

        /// <summary>
        /// Setting the spinners raises ValueChanged, which already calls point.SetCoords, first
        /// with (new x, old y). The final call repeats it with the full pair. Values above the
        /// maximum throw. Without an object the spinners are left untouched.
        /// </summary>
        public void SetCoords(int x, int y)
        {
            if (_object != null)
            {
                UpdateMaxXY();
                var point = (PulsePoint)_object;

                numericUpDownX.Value = x;
                numericUpDownY.Value = y;
                point.SetCoords(x, y);
            }
        }

        /// <summary>
        /// Both spinners are read, so the object always gets a complete coordinate pair.
        /// </summary>
        private void numericUpDownX_ValueChanged(object sender, EventArgs e)
        {
            if (_object != null)
            {
                var point = (PulsePoint)_object;
                int x = (int)numericUpDownX.Value;
                int y = (int)numericUpDownY.Value;
                point.SetCoords(x, y);
            }
        }

        private void numericUpDownY_ValueChanged(object sender, EventArgs e)
        {
            if (_object != null)
            {
                var point = (PulsePoint)_object;
                int x = (int)numericUpDownX.Value;
                int y = (int)numericUpDownY.Value;
                point.SetCoords(x, y);
            }
        }

        private void comboBoxColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_object != null)
            {
                var color = (ColorStyle)comboBoxColor.SelectedValue;
                _object.Modify(color);
            }
        }

        private void SetColorStyle(ColorStyle style)
        {
        }

        private void comboBoxCombine_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_object != null)
            {
                var combineStyle = (CombineStyle)comboBoxCombine.SelectedValue;
                _object.Modify(combineStyle);
            }
        }

        /// <summary>
        /// Only the amount is chosen here; the pattern is always Linear.
        /// </summary>
        private void comboBoxDecay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_object != null)
            {
                var decayAmount = (float)comboBoxDecay.SelectedValue;
                _object.Modify(DecayPattern.Linear, decayAmount);
            }
        }

        /// <summary>
        /// The direction is read from the button's Tag, so changing the animation keeps the current
        /// direction.
        /// </summary>
        private void comboBoxAnimation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_object != null)
            {
                var animationStyle = (AnimationStyle)comboBoxAnimation.SelectedValue;
                var direction = (AnimationDirection)buttonDirection.Tag;
                SetTitle(animationStyle);
                _object.Modify(animationStyle, direction);
            }
        }
        
        private void RenderObjectControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu opens at the click point, in this control's client coordinates.
                contextMenuStrip.Show(this, new Point(e.X, e.Y));
            }
        }

        private void advancedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Unlike RemoveSelf, this disposes only the control and leaves _object undisposed.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Parent.Controls.Remove(this);
            Dispose();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            RemoveSelf();
        }

        /// <summary>
        /// Parent must be non-null here. The control is detached from its parent's collection
        /// first, then the held object and the control are disposed.
        /// </summary>
        public void RemoveSelf()
        {
            Parent.Controls.Remove(this);

            if (_object != null)
            {
                _object.Dispose();
            }

            Dispose();
        }

        /// <summary>
        /// The maxima are refreshed whenever the control is entered, in case the shared dimensions
        /// have changed.
        /// </summary>
        private void RenderObjectControl_Enter(object sender, EventArgs e)
        {
            UpdateMaxXY();
        }

        private void checkBoxEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is updated even when no object is held.
            ObjectEnabled = checkBoxEnabled.Checked;

            if (_object != null)
            {
                _object.SetEnable(ObjectEnabled);
            }
        }

        private void buttonDirection_Click(object sender, EventArgs e)
        {
            AnimationDirection direction = (AnimationDirection)buttonDirection.Tag;
            // Forward becomes Reverse, and any other value becomes Forward.
            direction = direction == AnimationDirection.Forward ? AnimationDirection.Reverse : AnimationDirection.Forward;

            SetAnimationDirectionButton(direction);

            if (_object != null)
            {
                // Passing _object.Animation keeps the current animation style and changes only the
                // direction.
                _object.Modify(_object.Animation, direction);
            }
        }

        private void SetAnimationDirectionButton(AnimationDirection direction)
        {
            // Any value other than Forward is shown and stored as Reverse.
            if (direction == AnimationDirection.Forward)
            {
                buttonDirection.Text = "Forward";
                buttonDirection.Tag = AnimationDirection.Forward;
            }
            else
            {
                buttonDirection.Text = "Reverse";
                buttonDirection.Tag = AnimationDirection.Reverse;
            }
        }
    }
}
