/*
 * Shows seven media buttons in a row and turns each click into a matching public event for whoever
 * subscribes. A public IsPlaying flag decides which buttons can be used: each click handler raises
 * its event first, then Play, Pause and Stop update the flag, and every handler ends with UpdateUI
 * so the enabled state and colors follow the flag. Load gives every button the popup flat style
 * and applies the starting state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvetix.Properties;

namespace Norvetix.Controls
{
    public partial class SimpleMediaControl : UserControl
    {
        /// <summary>
        /// Each event is raised with this control as sender and the click's EventArgs; an event
        /// with no subscribers is skipped.
        /// </summary>
        public event EventHandler Play;
        public event EventHandler Stop;
        public event EventHandler Pause;
        public event EventHandler Begin;
        public event EventHandler Prev;
        public event EventHandler Next;
        public event EventHandler End;

        /// <summary>
        /// Outside code may write this field, but the buttons only show the change after the next
        /// Load or button click, since only those call UpdateUI.
        /// </summary>
        public bool IsPlaying;

        public SimpleMediaControl()
        {
            InitializeComponent();
            IsPlaying = false;
        }

        private void SimpleMediaControl_Load(object sender, EventArgs e)
        {
            foreach (Control ctrl in this.Controls)
                if (ctrl is Button)
                {
                    var btn = ctrl as Button;
                    btn.FlatStyle = FlatStyle.Popup;
                }

            UpdateUI();
        }

        /// <summary>
        /// Splits the buttons into two groups that are never enabled together: Pause and Stop while
        /// playing, the other five while not. Colors are set after Enabled, so each button's color
        /// matches its new state.
        /// </summary>
        private void UpdateUI()
        {
            buttonPause.Enabled = IsPlaying;
            buttonStop.Enabled = IsPlaying;
            buttonPlay.Enabled = !IsPlaying;
            buttonPrev.Enabled = !IsPlaying;
            buttonNext.Enabled = !IsPlaying;
            buttonBegin.Enabled = !IsPlaying;
            buttonEnd.Enabled = !IsPlaying;

            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is Button)
                {
                    if (!ctrl.Enabled)
                        ctrl.BackColor = SystemColors.Control;
                    else
                        ctrl.BackColor = SystemColors.MenuHighlight;
                }
            }
        }

        private void buttonPlay_Click(object sender, EventArgs e)
        {
            if (Play != null)
                Play(this, e);

            // Set after Play is raised, so Play handlers still read IsPlaying as false.
            IsPlaying = true;

            UpdateUI();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            if (Stop != null)
                Stop(this, e);

            IsPlaying = false;

            UpdateUI();
        }

        private void buttonPause_Click(object sender, EventArgs e)
        {
            if (Pause != null)
                Pause(this, e);

            // Pause and Stop both end playing, so afterwards Play and the four navigation buttons
            // are enabled again.
            IsPlaying = false;

            UpdateUI();
        }

        /// <summary>
        /// The navigation handlers leave IsPlaying alone. They can only be clicked while not
        /// playing, so UpdateUI keeps the same state.
        /// </summary>
        private void buttonBeginning_Click(object sender, EventArgs e)
        {
            if (Begin != null)
                Begin(this, e);

            UpdateUI();
        }

        private void buttonPrev_Click(object sender, EventArgs e)
        {
            if (Prev != null)
                Prev(this, e);

            UpdateUI();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (Next != null)
                Next(this, e);

            UpdateUI();
        }

        private void buttonEnd_Click(object sender, EventArgs e)
        {
            if (End != null)
                End(this, e);

            UpdateUI();
        }
    }
}
