namespace Norvetix.Controls
{
    partial class RenderObjectControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.numericUpDownX = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownY = new System.Windows.Forms.NumericUpDown();
            this.labelX = new System.Windows.Forms.Label();
            this.labelY = new System.Windows.Forms.Label();
            this.labelColor = new System.Windows.Forms.Label();
            this.comboBoxColor = new System.Windows.Forms.ComboBox();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.advancedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelControlType = new System.Windows.Forms.Label();
            this.labelCombineStyle = new System.Windows.Forms.Label();
            this.comboBoxCombine = new System.Windows.Forms.ComboBox();
            this.labelDecay = new System.Windows.Forms.Label();
            this.comboBoxDecay = new System.Windows.Forms.ComboBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.comboBoxAnimation = new System.Windows.Forms.ComboBox();
            this.labelAnimation = new System.Windows.Forms.Label();
            this.checkBoxEnabled = new System.Windows.Forms.CheckBox();
            this.buttonDirection = new System.Windows.Forms.Button();
            this.labelDirection = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // numericUpDownX
            // 
            this.numericUpDownX.Location = new System.Drawing.Point(31, 170);
            this.numericUpDownX.Name = "numericUpDownX";
            this.numericUpDownX.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownX.TabIndex = 0;
            this.numericUpDownX.ValueChanged += new System.EventHandler(this.numericUpDownX_ValueChanged);
            // 
            // numericUpDownY
            // 
            this.numericUpDownY.Location = new System.Drawing.Point(118, 170);
            this.numericUpDownY.Name = "numericUpDownY";
            this.numericUpDownY.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownY.TabIndex = 1;
            this.numericUpDownY.ValueChanged += new System.EventHandler(this.numericUpDownY_ValueChanged);
            // 
            // labelX
            // 
            this.labelX.AutoSize = true;
            this.labelX.Location = new System.Drawing.Point(8, 172);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(17, 13);
            this.labelX.TabIndex = 2;
            this.labelX.Text = "X:";
            // 
            // labelY
            // 
            this.labelY.AutoSize = true;
            this.labelY.Location = new System.Drawing.Point(95, 172);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size(17, 13);
            this.labelY.TabIndex = 3;
            this.labelY.Text = "Y:";
            // 
            // labelColor
            // 
            this.labelColor.AutoSize = true;
            this.labelColor.Location = new System.Drawing.Point(6, 35);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new System.Drawing.Size(34, 13);
            this.labelColor.TabIndex = 9;
            this.labelColor.Text = "Color:";
            // 
            // comboBoxColor
            // 
            this.comboBoxColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColor.FormattingEnabled = true;
            this.comboBoxColor.Location = new System.Drawing.Point(63, 32);
            this.comboBoxColor.Name = "comboBoxColor";
            this.comboBoxColor.Size = new System.Drawing.Size(129, 21);
            this.comboBoxColor.TabIndex = 10;
            this.comboBoxColor.SelectedIndexChanged += new System.EventHandler(this.comboBoxColor_SelectedIndexChanged);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.advancedToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(128, 48);
            // 
            // advancedToolStripMenuItem
            // 
            this.advancedToolStripMenuItem.Name = "advancedToolStripMenuItem";
            this.advancedToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.advancedToolStripMenuItem.Text = "Advanced";
            this.advancedToolStripMenuItem.Click += new System.EventHandler(this.advancedToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // labelControlType
            // 
            this.labelControlType.AutoSize = true;
            this.labelControlType.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControlType.Location = new System.Drawing.Point(7, 4);
            this.labelControlType.Name = "labelControlType";
            this.labelControlType.Size = new System.Drawing.Size(102, 20);
            this.labelControlType.TabIndex = 12;
            this.labelControlType.Text = "Pulse Wave";
            // 
            // labelCombineStyle
            // 
            this.labelCombineStyle.AutoSize = true;
            this.labelCombineStyle.Location = new System.Drawing.Point(6, 62);
            this.labelCombineStyle.Name = "labelCombineStyle";
            this.labelCombineStyle.Size = new System.Drawing.Size(51, 13);
            this.labelCombineStyle.TabIndex = 13;
            this.labelCombineStyle.Text = "Combine:";
            // 
            // comboBoxCombine
            // 
            this.comboBoxCombine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCombine.FormattingEnabled = true;
            this.comboBoxCombine.Location = new System.Drawing.Point(63, 59);
            this.comboBoxCombine.Name = "comboBoxCombine";
            this.comboBoxCombine.Size = new System.Drawing.Size(129, 21);
            this.comboBoxCombine.TabIndex = 14;
            this.comboBoxCombine.SelectedIndexChanged += new System.EventHandler(this.comboBoxCombine_SelectedIndexChanged);
            // 
            // labelDecay
            // 
            this.labelDecay.AutoSize = true;
            this.labelDecay.Location = new System.Drawing.Point(6, 146);
            this.labelDecay.Name = "labelDecay";
            this.labelDecay.Size = new System.Drawing.Size(41, 13);
            this.labelDecay.TabIndex = 15;
            this.labelDecay.Text = "Decay:";
            // 
            // comboBoxDecay
            // 
            this.comboBoxDecay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDecay.FormattingEnabled = true;
            this.comboBoxDecay.Location = new System.Drawing.Point(63, 143);
            this.comboBoxDecay.Name = "comboBoxDecay";
            this.comboBoxDecay.Size = new System.Drawing.Size(129, 21);
            this.comboBoxDecay.TabIndex = 16;
            this.comboBoxDecay.SelectedIndexChanged += new System.EventHandler(this.comboBoxDecay_SelectedIndexChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.ForeColor = System.Drawing.Color.Red;
            this.buttonClose.Location = new System.Drawing.Point(171, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(24, 24);
            this.buttonClose.TabIndex = 17;
            this.buttonClose.Text = "X";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // comboBoxAnimation
            // 
            this.comboBoxAnimation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnimation.FormattingEnabled = true;
            this.comboBoxAnimation.Location = new System.Drawing.Point(63, 87);
            this.comboBoxAnimation.Name = "comboBoxAnimation";
            this.comboBoxAnimation.Size = new System.Drawing.Size(129, 21);
            this.comboBoxAnimation.TabIndex = 18;
            this.comboBoxAnimation.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnimation_SelectedIndexChanged);
            // 
            // labelAnimation
            // 
            this.labelAnimation.AutoSize = true;
            this.labelAnimation.Location = new System.Drawing.Point(6, 90);
            this.labelAnimation.Name = "labelAnimation";
            this.labelAnimation.Size = new System.Drawing.Size(56, 13);
            this.labelAnimation.TabIndex = 19;
            this.labelAnimation.Text = "Animation:";
            // 
            // checkBoxEnabled
            // 
            this.checkBoxEnabled.AutoSize = true;
            this.checkBoxEnabled.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxEnabled.Checked = true;
            this.checkBoxEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEnabled.Location = new System.Drawing.Point(120, 8);
            this.checkBoxEnabled.Name = "checkBoxEnabled";
            this.checkBoxEnabled.Size = new System.Drawing.Size(45, 17);
            this.checkBoxEnabled.TabIndex = 20;
            this.checkBoxEnabled.Text = "Use";
            this.checkBoxEnabled.UseVisualStyleBackColor = true;
            this.checkBoxEnabled.CheckedChanged += new System.EventHandler(this.checkBoxEnabled_CheckedChanged);
            // 
            // buttonDirection
            // 
            this.buttonDirection.Location = new System.Drawing.Point(63, 114);
            this.buttonDirection.Name = "buttonDirection";
            this.buttonDirection.Size = new System.Drawing.Size(129, 23);
            this.buttonDirection.TabIndex = 21;
            this.buttonDirection.Text = "Forward";
            this.buttonDirection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDirection.UseVisualStyleBackColor = true;
            this.buttonDirection.Click += new System.EventHandler(this.buttonDirection_Click);
            // 
            // labelDirection
            // 
            this.labelDirection.AutoSize = true;
            this.labelDirection.Location = new System.Drawing.Point(6, 119);
            this.labelDirection.Name = "labelDirection";
            this.labelDirection.Size = new System.Drawing.Size(52, 13);
            this.labelDirection.TabIndex = 22;
            this.labelDirection.Text = "Direction:";
            // 
            // RenderObjectControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add(this.labelDirection);
            this.Controls.Add(this.buttonDirection);
            this.Controls.Add(this.checkBoxEnabled);
            this.Controls.Add(this.labelAnimation);
            this.Controls.Add(this.comboBoxAnimation);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.comboBoxDecay);
            this.Controls.Add(this.labelDecay);
            this.Controls.Add(this.comboBoxCombine);
            this.Controls.Add(this.labelCombineStyle);
            this.Controls.Add(this.labelControlType);
            this.Controls.Add(this.comboBoxColor);
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.labelY);
            this.Controls.Add(this.labelX);
            this.Controls.Add(this.numericUpDownY);
            this.Controls.Add(this.numericUpDownX);
            this.Name = "RenderObjectControl";
            this.Size = new System.Drawing.Size(199, 199);
            this.Load += new System.EventHandler(this.RenderObjectControl_Load);
            this.Enter += new System.EventHandler(this.RenderObjectControl_Enter);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RenderObjectControl_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown numericUpDownX;
        private System.Windows.Forms.NumericUpDown numericUpDownY;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.Label labelY;
        private System.Windows.Forms.Label labelColor;
        private System.Windows.Forms.ComboBox comboBoxColor;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem advancedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.Label labelControlType;
        private System.Windows.Forms.Label labelCombineStyle;
        private System.Windows.Forms.ComboBox comboBoxCombine;
        private System.Windows.Forms.Label labelDecay;
        private System.Windows.Forms.ComboBox comboBoxDecay;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.ComboBox comboBoxAnimation;
        private System.Windows.Forms.Label labelAnimation;
        private System.Windows.Forms.CheckBox checkBoxEnabled;
        private System.Windows.Forms.Button buttonDirection;
        private System.Windows.Forms.Label labelDirection;
    }
}
