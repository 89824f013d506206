/*
 * Edits the settings of one render object held in a RenderObjectContext. PutSettings attaches a
 * context and RefreshControls copies its settings into the combo boxes, direction button and
 * coordinate spinners, using the context's Validator to decide which controls are enabled and what
 * ranges apply. User edits write into _settings and go through Commit, which stores them back in
 * the context and raises ObjectChanged. The _refreshing flag is set while code fills controls, so
 * their change handlers skip committing. Handlers raise focusCoords with whichever point is
 * selected, and SetCoords lets a caller drag that point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvetix.Models;

namespace Norvetix.Controls
{
    public partial class RenderObjectEditor : UserControl
    {
        /// <summary>
        /// Signature shared by ObjectChanged and ObjectEnabledChanged; neither passes data, so
        /// listeners read the new state themselves.
        /// </summary>
        public delegate void OnChangeEventHandler();
        public event OnChangeEventHandler ObjectChanged;
        public event OnChangeEventHandler ObjectEnabledChanged;

        /// <summary>
        /// Raised with the coordinates of the currently selected point, point 1 or point 2.
        /// </summary>
        public delegate void FocusCoordsHandler(int x, int y);
        public event FocusCoordsHandler focusCoords;

        private RenderObjectContext _ctx = null;          // settings context
        private RenderObjectSettings _settings;           // current settings
        private bool _refreshing = false;                 // during refresh

        public RenderObjectEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the lists and default limits before any context is attached; _refreshing stays
        /// true so setting defaults here commits nothing.
        /// </summary>
        private void RenderObjectEditor_Load(object sender, EventArgs e)
        {
            _settings.Reset();

            this.SuspendLayout();

            this._refreshing = true;

            Utils.AddEnumValuesToComboBox<ColorStyle>(comboBoxColor, "Undefined");
            Utils.AddEnumValuesToComboBox<CombineStyle>(comboBoxCombine, "Undefined");
            Utils.AddEnumValuesToComboBox<AnimationStyle>(comboBoxAnimation, "Undefined");

            int val = 0;

            // Nineteen decay choices from 0 to 5; val selects which entry starts selected.
            float[] percentages = new float[]
            {
                0.0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f,
                1.0f, 1.25f, 1.5f, 1.75f, 2.0f, 2.5f, 3.0f, 4.0f, 5.0f
            };

            Utils.AddPercentValuesToComboBox(comboBoxDecay, percentages, val);

            SetAnimationDirectionButton(AnimationDirection.Forward);

            checkBoxEnabled.Checked = true;

            this.numericUpDownX1.Minimum = 0;
            this.numericUpDownY1.Minimum = 0;

            // Point 1 is limited to the render area, so its largest index is one less than the
            // width or height; RefreshControls later replaces these limits with the Validator's.
            this.numericUpDownX1.Maximum = RenderObjectBase.Width - 1;
            this.numericUpDownY1.Maximum = RenderObjectBase.Height - 1;

            this._refreshing = false;

            this.ResumeLayout();

        }

        /// <summary>
        /// Entry point for callers: attach a context, load its settings into the controls, then
        /// report the selected point.
        /// </summary>
        public void PutSettings(RenderObjectContext ctx)
        {
            _ctx = ctx;
            RefreshControls();
            SetFocusCoords();
        }

        /// <summary>
        /// Point 1 is reported only when its toggle is both enabled and checked; in every other
        /// case point 2 is reported, even if the Validator says point 2 is unused.
        /// </summary>
        private void SetFocusCoords()
        {
            if (focusCoords != null && _ctx != null)
            {
                if (checkBoxPt1.Enabled && checkBoxPt1.Checked)
                {
                    focusCoords(_ctx.settings.X1, _ctx.settings.Y1);
                }
                else
                {
                    focusCoords(_ctx.settings.X2, _ctx.settings.Y2);
                }
            }
        }

        public void FocusRemoved()
        {
            _settings.Reset();
        }

        /// <summary>
        /// Order matters: the context receives the edited settings before SetSettings runs, and
        /// listeners are told only after that. The focus update runs even without a context.
        /// </summary>
        private void Commit()
        {
            if (_ctx != null)
            {
                _ctx.settings = _settings;
                _ctx.SetSettings();
                ObjectChanged();
            }
            SetFocusCoords();
        }

        /// <summary>
        /// Moves the selected point to pt while tracking; pt is passed by reference, so the caller
        /// gets back the validated position the Validator allows.
        /// </summary>
        public void SetCoords(ref Point pt, bool tracking)
        {
            if (tracking && _ctx != null)
            {
                this._refreshing = true;
                if (_ctx.Validator.UsesPoint1 && checkBoxPt1.Checked)
                {
                    // Checked before point 1 moves: if both points coincide, point 2 follows. With
                    // X1=X2=5 and Y1=Y2=7, dragging to (10,3) moves both points to the validated
                    // (10,3).
                    bool snap = _settings.X1 == _settings.X2 && _settings.Y1 == _settings.Y2;

                    pt.X = _settings.X1 = _ctx.Validator.ValidateX1(pt.X);
                    pt.Y = _settings.Y1 = _ctx.Validator.ValidateY1(pt.Y);

                    if (snap)
                    {
                        _settings.X2 = _ctx.Validator.ValidateX2(pt.X);
                        _settings.Y2 = _ctx.Validator.ValidateY2(pt.Y);
                    }
                }
                else if (_ctx.Validator.UsesPoint2 && checkBoxPt2.Checked)
                {
                    pt.X = _settings.X2 = _ctx.Validator.ValidateX2(pt.X);
                    pt.Y = _settings.Y2 = _ctx.Validator.ValidateY2(pt.Y);
                }
                // Spinner updates run with _refreshing set, so their handlers do not commit each
                // coordinate; one Commit follows instead.
                UpdateXY();
                this._refreshing = false;
                Commit();
            }
        }

        /// <summary>
        /// Reloads _settings from the context, so any uncommitted edits are replaced.
        /// </summary>
        public void RefreshControls()
        {
            this._refreshing = true;

            if (_ctx != null)
            {
                _ctx.GetSettings();
                _settings = _ctx.settings;

                SetEnabledControls();
                SetTitle();
                // Limits are set before values, because a NumericUpDown rejects a Value outside
                // its Minimum and Maximum.
                UpdateMinMaxXY();
                UpdateXY();

                SetAnimationDirectionButton(_settings.Direction);

                checkBoxEnabled.Checked = _settings.Enabled;
                comboBoxDecay.SelectedValue = _settings.DecayAmount;
                comboBoxColor.SelectedValue = _settings.Color;
                comboBoxAnimation.SelectedValue = _settings.Animation;
                comboBoxCombine.SelectedValue = _settings.Combine;
            }

            this._refreshing = false;
        }

        /// <summary>
        /// Resets the point selection to point 1 when the object uses it, leaving point 2
        /// unselected.
        /// </summary>
        private void SetEnabledControls()
        {
            this.checkBoxPt1.Checked = _ctx.Validator.UsesPoint1;
            this.checkBoxPt2.Checked = false;

            this.checkBoxPt1.Enabled = _ctx.Validator.UsesPoint1;
            this.numericUpDownX1.Enabled = _ctx.Validator.UsesPoint1;
            this.numericUpDownY1.Enabled = _ctx.Validator.UsesPoint1;

            this.checkBoxPt2.Enabled = _ctx.Validator.UsesPoint2;
            this.numericUpDownX2.Enabled = _ctx.Validator.UsesPoint2;
            this.numericUpDownY2.Enabled = _ctx.Validator.UsesPoint2;

            // Syncing needs both points, so the button is enabled only when the Validator uses
            // both.
            this.buttonSyncPts.Enabled = _ctx.Validator.UsesPoint1 && _ctx.Validator.UsesPoint2;


            // Combine is tied to the same UsesAnimation flag as Animation.
            this.comboBoxAnimation.Enabled = _ctx.Validator.UsesAnimation;
            this.comboBoxCombine.Enabled = _ctx.Validator.UsesAnimation;
        }

        private void SetTitle()
        {
            if (_ctx != null)
            {
                // The title comes from the Validator and depends on the settings, so it is rebuilt
                // when the animation changes.
                this.labelTitle.Text = _ctx.Validator.Title(_settings);
            }
            else
            {
                this.labelTitle.Text = "(none)";
            }
        }

        // set the control limits based on the selected object
        public void UpdateMinMaxXY()
        {
            this.numericUpDownX1.Minimum = _ctx.Validator.MinX1;
            this.numericUpDownY1.Minimum = _ctx.Validator.MinY1;

            this.numericUpDownX1.Maximum = _ctx.Validator.MaxX1;
            this.numericUpDownY1.Maximum = _ctx.Validator.MaxY1;

            this.numericUpDownX2.Minimum = _ctx.Validator.MinX2;
            this.numericUpDownY2.Minimum = _ctx.Validator.MinY2;

            this.numericUpDownX2.Maximum = _ctx.Validator.MaxX2;
            this.numericUpDownY2.Maximum = _ctx.Validator.MaxY2;
        }

        /// <summary>
        /// Each used point is clamped by the Validator before display; an unused point shows its
        /// minimum instead of the stored value.
        /// </summary>
        private void UpdateXY()
        {
            if (_ctx.Validator.UsesPoint1)
            {
                this.numericUpDownX1.Value = _ctx.Validator.ValidateX1(_settings.X1);
                this.numericUpDownY1.Value = _ctx.Validator.ValidateY1(_settings.Y1);
            }
            else
            {
                this.numericUpDownX1.Value = _ctx.Validator.MinX1;
                this.numericUpDownY1.Value = _ctx.Validator.MinY1;
            }
            if (_ctx.Validator.UsesPoint2)
            {
                this.numericUpDownX2.Value = _ctx.Validator.ValidateX2(_settings.X2);
                this.numericUpDownY2.Value = _ctx.Validator.ValidateY2(_settings.Y2);
            }
            else
            {
                this.numericUpDownX2.Value = _ctx.Validator.MinX2;
                this.numericUpDownY2.Value = _ctx.Validator.MinY2;
            }
            SetFocusCoords();
        }

        /// <summary>
        /// The button's Tag keeps the current direction, so the click handler can read it back
        /// without looking at _settings. Anything other than Forward is shown as Reverse.
        /// </summary>
        private void SetAnimationDirectionButton(AnimationDirection direction)
        {
            if (direction == AnimationDirection.Forward)
            {
                this.buttonDirection.Text = "Forward";
                this.buttonDirection.Tag = AnimationDirection.Forward;
            }
            else
            {
                this.buttonDirection.Text = "Reverse";
                this.buttonDirection.Tag = AnimationDirection.Reverse;
            }
        }

        private void buttonDirection_Click(object sender, EventArgs e)
        {
            if (!this._refreshing)
            {
                AnimationDirection direction = (AnimationDirection)buttonDirection.Tag;
                // Toggles the direction: Forward becomes Reverse and the other way round.
                direction = (direction == AnimationDirection.Forward) ? AnimationDirection.Reverse : AnimationDirection.Forward;
                SetAnimationDirectionButton(direction);
                _settings.Direction = direction;
                Commit();
            }
        }

        /// <summary>
        /// Enabling goes straight to the context through Enable instead of Commit, and raises
        /// ObjectEnabledChanged, not ObjectChanged.
        /// </summary>
        private void checkBoxEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (_ctx != null && !this._refreshing)
            {
                _ctx.Enable(this.checkBoxEnabled.Checked);
                ObjectEnabledChanged();
            }
        }

        private void comboBoxColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._refreshing)
            {
                _settings.Color = (ColorStyle)comboBoxColor.SelectedValue;
                Commit();
            }
        }

        private void comboBoxCombine_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._refreshing)
            {
                _settings.Combine = (CombineStyle)comboBoxCombine.SelectedValue;
                Commit();
            }
        }

        private void comboBoxAnimation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._refreshing)
            {
                _settings.Animation = (AnimationStyle)comboBoxAnimation.SelectedValue;
                // Refreshes the title before committing, since the title is built from the
                // animation setting.
                SetTitle();
                Commit();
            }
        }

        private void comboBoxDecay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._refreshing)
            {
                // The decay list holds float values, so SelectedValue is cast to float.
                _settings.DecayAmount = (float)comboBoxDecay.SelectedValue;
                Commit();
            }
        }

        /// <summary>
        /// Each spinner handler copies one coordinate into _settings and commits at once, so typing
        /// a value commits every time the value changes.
        /// </summary>
        private void numericUpDownX1_ValueChanged(object sender, EventArgs e)
        {
            if (!this._refreshing)
            {
                _settings.X1 = (int)numericUpDownX1.Value;
                Commit();
            }
        }

        private void numericUpDownY1_ValueChanged(object sender, EventArgs e)
        {
            if (!this._refreshing)
            {
                _settings.Y1 = (int)numericUpDownY1.Value;
                Commit();
            }
        }

        private void numericUpDownX2_ValueChanged(object sender, EventArgs e)
        {
            if (!this._refreshing)
            {
                _settings.X2 = (int)numericUpDownX2.Value;
                Commit();
            }
        }

        private void numericUpDownY2_ValueChanged(object sender, EventArgs e)
        {
            if (!this._refreshing)
            {
                _settings.Y2 = (int)numericUpDownY2.Value;
                Commit();
            }
        }

        /// <summary>
        /// Keeps exactly one point toggle selected where possible. Checking point 1 clears point 2;
        /// checking it while the Validator does not use point 1 clears it again. Unchecking it
        /// passes the selection to point 2 when that point is used, and otherwise puts the check
        /// back.
        /// </summary>
        private void checkBoxPt1_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._refreshing)
            {
                // Set here so the toggles changed below do not re-enter these handlers.
                this._refreshing = true;
                if (checkBoxPt1.Checked)
                {
                    this.checkBoxPt2.Checked = false;
                    if (!_ctx.Validator.UsesPoint1)
                    {
                        checkBoxPt1.Checked = false;
                    }
                }
                else
                {
                    if (_ctx.Validator.UsesPoint2)
                    {
                        this.checkBoxPt2.Checked = true;
                    }
                    else
                    {
                        this.checkBoxPt1.Checked = true;
                    }
                }
                SetFocusCoords();
                this._refreshing = false;
            }
        }

        /// <summary>
        /// Mirror of the point 1 handler with the roles of the two points swapped.
        /// </summary>
        private void checkBoxPt2_CheckedChanged(object sender, EventArgs e)
        {
            if (!_refreshing)
            {
                _refreshing = true;
                if (checkBoxPt2.Checked)
                {
                    this.checkBoxPt1.Checked = false;
                    if (!_ctx.Validator.UsesPoint2)
                    {
                        checkBoxPt2.Checked = false;
                    }
                }
                else
                {
                    if (_ctx.Validator.UsesPoint1)
                    {
                        this.checkBoxPt1.Checked = true;
                    }
                    else
                    {
                        this.checkBoxPt2.Checked = true;
                    }
                }
                SetFocusCoords();
                _refreshing = false;
            }
        }

        /// <summary>
        /// Copies point 1 onto point 2. UpdateXY runs without _refreshing, so the point 2 spinners'
        /// ValueChanged handlers do the committing. If point 2 already equals point 1, no value
        /// changes and nothing is committed.
        /// </summary>
        private void buttonSyncPts_Click(object sender, EventArgs e)
        {
            _settings.X2 = _settings.X1;
            _settings.Y2 = _settings.Y1;
            UpdateXY();
        }
    }
}
