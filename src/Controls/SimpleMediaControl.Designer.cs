using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Norvetix.Properties;

namespace Norvetix.Controls
{
    public partial class SimpleMediaControl
    {
        private IContainer components;

        private Button buttonPlay;
        private Button buttonPause;
        private Button buttonStop;
        private Button buttonBegin;
        private Button buttonPrev;
        private Button buttonNext;
        private Button buttonEnd;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonEnd = new Button();
            this.buttonBegin = new Button();
            this.buttonNext = new Button();
            this.buttonPrev = new Button();
            this.buttonStop = new Button();
            this.buttonPause = new Button();
            this.buttonPlay = new Button();
            this.SuspendLayout();
            // 
            // buttonEnd
            // 
            this.buttonEnd.Image = Resources.Symbols_SkipEnd_32xLG;
            this.buttonEnd.Location = new Point(178, 2);
            this.buttonEnd.Name = "buttonEnd";
            this.buttonEnd.Size = new Size(27, 27);
            this.buttonEnd.TabIndex = 6;
            this.buttonEnd.UseVisualStyleBackColor = true;
            this.buttonEnd.Click += new System.EventHandler(this.buttonEnd_Click);
            // 
            // buttonBegin
            // 
            this.buttonBegin.Image = Resources.Symbols_SkipBegin_32xLG;
            this.buttonBegin.Location = new Point(90, 2);
            this.buttonBegin.Name = "buttonBeginning";
            this.buttonBegin.Size = new Size(27, 27);
            this.buttonBegin.TabIndex = 3;
            this.buttonBegin.UseVisualStyleBackColor = true;
            this.buttonBegin.Click += new System.EventHandler(this.buttonBeginning_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Image = Resources.Symbols_StepFwd_32xLG;
            this.buttonNext.Location = new Point(148, 2);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(27, 27);
            this.buttonNext.TabIndex = 5;
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrev
            // 
            this.buttonPrev.Image = Resources.Symbols_StepBack_32xLG;
            this.buttonPrev.Location = new Point(119, 2);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new Size(27, 27);
            this.buttonPrev.TabIndex = 4;
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Image = Resources.Symbols_Stop_32xLG;
            this.buttonStop.Location = new Point(61, 2);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new Size(27, 27);
            this.buttonStop.TabIndex = 2;
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonPause
            // 
            this.buttonPause.Image = Resources.Symbols_Pause_32xLG;
            this.buttonPause.Location = new Point(32, 2);
            this.buttonPause.Name = "buttonPause";
            this.buttonPause.Size = new Size(27, 27);
            this.buttonPause.TabIndex = 1;
            this.buttonPause.UseVisualStyleBackColor = true;
            this.buttonPause.Click += new System.EventHandler(this.buttonPause_Click);
            // 
            // buttonPlay
            // 
            this.buttonPlay.BackColor = SystemColors.Control;
            this.buttonPlay.Image = Resources.Symbols_Play_32xLG;
            this.buttonPlay.Location = new Point(1, 2);
            this.buttonPlay.Name = "buttonPlay";
            this.buttonPlay.Size = new Size(27, 27);
            this.buttonPlay.TabIndex = 0;
            this.buttonPlay.UseVisualStyleBackColor = false;
            this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
            // 
            // SimpleMediaControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.buttonEnd);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonPrev);
            this.Controls.Add(this.buttonBegin);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonPause);
            this.Controls.Add(this.buttonPlay);
            this.Name = "SimpleMediaControl";
            this.Size = new Size(206, 29);
            this.Load += new System.EventHandler(this.SimpleMediaControl_Load);
            this.ResumeLayout(false);
        }
    }
}
