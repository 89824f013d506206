namespace Norvetix.Controls
{
    partial class RenderObjectEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.checkBoxEnabled = new System.Windows.Forms.CheckBox();
            this.labelColor = new System.Windows.Forms.Label();
            this.labelCombine = new System.Windows.Forms.Label();
            this.labelAnimation = new System.Windows.Forms.Label();
            this.labelDirection = new System.Windows.Forms.Label();
            this.labelDecay = new System.Windows.Forms.Label();
            this.comboBoxColor = new System.Windows.Forms.ComboBox();
            this.comboBoxCombine = new System.Windows.Forms.ComboBox();
            this.comboBoxAnimation = new System.Windows.Forms.ComboBox();
            this.buttonDirection = new System.Windows.Forms.Button();
            this.comboBoxDecay = new System.Windows.Forms.ComboBox();
            this.labelY1 = new System.Windows.Forms.Label();
            this.labelX1 = new System.Windows.Forms.Label();
            this.numericUpDownY1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownX1 = new System.Windows.Forms.NumericUpDown();
            this.labelY2 = new System.Windows.Forms.Label();
            this.labelX2 = new System.Windows.Forms.Label();
            this.numericUpDownY2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownX2 = new System.Windows.Forms.NumericUpDown();
            this.checkBoxPt1 = new System.Windows.Forms.CheckBox();
            this.checkBoxPt2 = new System.Windows.Forms.CheckBox();
            this.buttonSyncPts = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX2)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(7, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(49, 15);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "(none)";
            // 
            // checkBoxEnabled
            // 
            this.checkBoxEnabled.AutoSize = true;
            this.checkBoxEnabled.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxEnabled.Checked = true;
            this.checkBoxEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEnabled.Location = new System.Drawing.Point(132, 8);
            this.checkBoxEnabled.Name = "checkBoxEnabled";
            this.checkBoxEnabled.Size = new System.Drawing.Size(65, 17);
            this.checkBoxEnabled.TabIndex = 1;
            this.checkBoxEnabled.Text = "Enabled";
            this.checkBoxEnabled.UseVisualStyleBackColor = true;
            this.checkBoxEnabled.CheckedChanged += new System.EventHandler(this.checkBoxEnabled_CheckedChanged);
            // 
            // labelColor
            // 
            this.labelColor.AutoSize = true;
            this.labelColor.Location = new System.Drawing.Point(11, 30);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new System.Drawing.Size(31, 13);
            this.labelColor.TabIndex = 2;
            this.labelColor.Text = "Color";
            // 
            // labelCombine
            // 
            this.labelCombine.AutoSize = true;
            this.labelCombine.Location = new System.Drawing.Point(11, 57);
            this.labelCombine.Name = "labelCombine";
            this.labelCombine.Size = new System.Drawing.Size(48, 13);
            this.labelCombine.TabIndex = 3;
            this.labelCombine.Text = "Combine";
            // 
            // labelAnimation
            // 
            this.labelAnimation.AutoSize = true;
            this.labelAnimation.Location = new System.Drawing.Point(11, 86);
            this.labelAnimation.Name = "labelAnimation";
            this.labelAnimation.Size = new System.Drawing.Size(53, 13);
            this.labelAnimation.TabIndex = 4;
            this.labelAnimation.Text = "Animation";
            // 
            // labelDirection
            // 
            this.labelDirection.AutoSize = true;
            this.labelDirection.Location = new System.Drawing.Point(10, 113);
            this.labelDirection.Name = "labelDirection";
            this.labelDirection.Size = new System.Drawing.Size(49, 13);
            this.labelDirection.TabIndex = 5;
            this.labelDirection.Text = "Direction";
            // 
            // labelDecay
            // 
            this.labelDecay.AutoSize = true;
            this.labelDecay.Location = new System.Drawing.Point(10, 140);
            this.labelDecay.Name = "labelDecay";
            this.labelDecay.Size = new System.Drawing.Size(38, 13);
            this.labelDecay.TabIndex = 6;
            this.labelDecay.Text = "Decay";
            // 
            // comboBoxColor
            // 
            this.comboBoxColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColor.DropDownWidth = 129;
            this.comboBoxColor.FormattingEnabled = true;
            this.comboBoxColor.Location = new System.Drawing.Point(66, 27);
            this.comboBoxColor.Name = "comboBoxColor";
            this.comboBoxColor.Size = new System.Drawing.Size(129, 21);
            this.comboBoxColor.TabIndex = 7;
            this.comboBoxColor.SelectedIndexChanged += new System.EventHandler(this.comboBoxColor_SelectedIndexChanged);
            // 
            // comboBoxCombine
            // 
            this.comboBoxCombine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCombine.FormattingEnabled = true;
            this.comboBoxCombine.Location = new System.Drawing.Point(66, 54);
            this.comboBoxCombine.Name = "comboBoxCombine";
            this.comboBoxCombine.Size = new System.Drawing.Size(129, 21);
            this.comboBoxCombine.TabIndex = 8;
            this.comboBoxCombine.SelectedIndexChanged += new System.EventHandler(this.comboBoxCombine_SelectedIndexChanged);
            // 
            // comboBoxAnimation
            // 
            this.comboBoxAnimation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnimation.FormattingEnabled = true;
            this.comboBoxAnimation.Location = new System.Drawing.Point(66, 81);
            this.comboBoxAnimation.Name = "comboBoxAnimation";
            this.comboBoxAnimation.Size = new System.Drawing.Size(129, 21);
            this.comboBoxAnimation.TabIndex = 9;
            this.comboBoxAnimation.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnimation_SelectedIndexChanged);
            // 
            // buttonDirection
            // 
            this.buttonDirection.Location = new System.Drawing.Point(66, 108);
            this.buttonDirection.Name = "buttonDirection";
            this.buttonDirection.Size = new System.Drawing.Size(129, 23);
            this.buttonDirection.TabIndex = 10;
            this.buttonDirection.Text = "Forward";
            this.buttonDirection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDirection.UseVisualStyleBackColor = true;
            this.buttonDirection.Click += new System.EventHandler(this.buttonDirection_Click);
            // 
            // comboBoxDecay
            // 
            this.comboBoxDecay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDecay.FormattingEnabled = true;
            this.comboBoxDecay.Location = new System.Drawing.Point(66, 137);
            this.comboBoxDecay.Name = "comboBoxDecay";
            this.comboBoxDecay.Size = new System.Drawing.Size(129, 21);
            this.comboBoxDecay.TabIndex = 11;
            this.comboBoxDecay.SelectedIndexChanged += new System.EventHandler(this.comboBoxDecay_SelectedIndexChanged);
            // 
            // labelY1
            // 
            this.labelY1.AutoSize = true;
            this.labelY1.Location = new System.Drawing.Point(98, 166);
            this.labelY1.Name = "labelY1";
            this.labelY1.Size = new System.Drawing.Size(23, 13);
            this.labelY1.TabIndex = 15;
            this.labelY1.Text = "Y1:";
            // 
            // labelX1
            // 
            this.labelX1.AutoSize = true;
            this.labelX1.Location = new System.Drawing.Point(11, 166);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(23, 13);
            this.labelX1.TabIndex = 14;
            this.labelX1.Text = "X1:";
            // 
            // numericUpDownY1
            // 
            this.numericUpDownY1.Location = new System.Drawing.Point(121, 164);
            this.numericUpDownY1.Name = "numericUpDownY1";
            this.numericUpDownY1.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownY1.TabIndex = 13;
            this.numericUpDownY1.ValueChanged += new System.EventHandler(this.numericUpDownY1_ValueChanged);
            // 
            // numericUpDownX1
            // 
            this.numericUpDownX1.Location = new System.Drawing.Point(34, 164);
            this.numericUpDownX1.Name = "numericUpDownX1";
            this.numericUpDownX1.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownX1.TabIndex = 12;
            this.numericUpDownX1.ValueChanged += new System.EventHandler(this.numericUpDownX1_ValueChanged);
            // 
            // labelY2
            // 
            this.labelY2.AutoSize = true;
            this.labelY2.Location = new System.Drawing.Point(98, 196);
            this.labelY2.Name = "labelY2";
            this.labelY2.Size = new System.Drawing.Size(23, 13);
            this.labelY2.TabIndex = 21;
            this.labelY2.Text = "Y2:";
            // 
            // labelX2
            // 
            this.labelX2.AutoSize = true;
            this.labelX2.Location = new System.Drawing.Point(11, 196);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(23, 13);
            this.labelX2.TabIndex = 20;
            this.labelX2.Text = "X2:";
            // 
            // numericUpDownY2
            // 
            this.numericUpDownY2.Location = new System.Drawing.Point(121, 194);
            this.numericUpDownY2.Name = "numericUpDownY2";
            this.numericUpDownY2.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownY2.TabIndex = 19;
            this.numericUpDownY2.ValueChanged += new System.EventHandler(this.numericUpDownY2_ValueChanged);
            // 
            // numericUpDownX2
            // 
            this.numericUpDownX2.Location = new System.Drawing.Point(34, 194);
            this.numericUpDownX2.Name = "numericUpDownX2";
            this.numericUpDownX2.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownX2.TabIndex = 18;
            this.numericUpDownX2.ValueChanged += new System.EventHandler(this.numericUpDownX2_ValueChanged);
            // 
            // checkBoxPt1
            // 
            this.checkBoxPt1.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxPt1.AutoSize = true;
            this.checkBoxPt1.Checked = true;
            this.checkBoxPt1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPt1.Location = new System.Drawing.Point(14, 220);
            this.checkBoxPt1.Name = "checkBoxPt1";
            this.checkBoxPt1.Size = new System.Drawing.Size(52, 23);
            this.checkBoxPt1.TabIndex = 22;
            this.checkBoxPt1.Text = "(X1,Y1)";
            this.checkBoxPt1.UseVisualStyleBackColor = true;
            this.checkBoxPt1.CheckedChanged += new System.EventHandler(this.checkBoxPt1_CheckedChanged);
            // 
            // checkBoxPt2
            // 
            this.checkBoxPt2.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxPt2.AutoSize = true;
            this.checkBoxPt2.Location = new System.Drawing.Point(72, 220);
            this.checkBoxPt2.Name = "checkBoxPt2";
            this.checkBoxPt2.Size = new System.Drawing.Size(52, 23);
            this.checkBoxPt2.TabIndex = 23;
            this.checkBoxPt2.Text = "(X2,Y2)";
            this.checkBoxPt2.UseVisualStyleBackColor = true;
            this.checkBoxPt2.CheckedChanged += new System.EventHandler(this.checkBoxPt2_CheckedChanged);
            // 
            // buttonSyncPts
            // 
            this.buttonSyncPts.Location = new System.Drawing.Point(131, 220);
            this.buttonSyncPts.Name = "buttonSyncPts";
            this.buttonSyncPts.Size = new System.Drawing.Size(64, 23);
            this.buttonSyncPts.TabIndex = 24;
            this.buttonSyncPts.Text = "Sync Pts";
            this.buttonSyncPts.UseVisualStyleBackColor = true;
            this.buttonSyncPts.Click += new System.EventHandler(this.buttonSyncPts_Click);
            // 
            // RenderObjectEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.buttonSyncPts);
            this.Controls.Add(this.checkBoxPt2);
            this.Controls.Add(this.checkBoxPt1);
            this.Controls.Add(this.labelY2);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.numericUpDownY2);
            this.Controls.Add(this.numericUpDownX2);
            this.Controls.Add(this.labelY1);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.numericUpDownY1);
            this.Controls.Add(this.numericUpDownX1);
            this.Controls.Add(this.comboBoxDecay);
            this.Controls.Add(this.buttonDirection);
            this.Controls.Add(this.comboBoxAnimation);
            this.Controls.Add(this.comboBoxCombine);
            this.Controls.Add(this.comboBoxColor);
            this.Controls.Add(this.labelDecay);
            this.Controls.Add(this.labelDirection);
            this.Controls.Add(this.labelAnimation);
            this.Controls.Add(this.labelCombine);
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.checkBoxEnabled);
            this.Controls.Add(this.labelTitle);
            this.Name = "RenderObjectEditor";
            this.Size = new System.Drawing.Size(198, 250);
            this.Load += new System.EventHandler(this.RenderObjectEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownY2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownX2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.CheckBox checkBoxEnabled;
        private System.Windows.Forms.Label labelColor;
        private System.Windows.Forms.Label labelCombine;
        private System.Windows.Forms.Label labelAnimation;
        private System.Windows.Forms.Label labelDirection;
        private System.Windows.Forms.Label labelDecay;
        private System.Windows.Forms.ComboBox comboBoxColor;
        private System.Windows.Forms.ComboBox comboBoxCombine;
        private System.Windows.Forms.ComboBox comboBoxAnimation;
        private System.Windows.Forms.Button buttonDirection;
        private System.Windows.Forms.ComboBox comboBoxDecay;
        private System.Windows.Forms.Label labelY1;
        private System.Windows.Forms.Label labelX1;
        private System.Windows.Forms.NumericUpDown numericUpDownY1;
        private System.Windows.Forms.NumericUpDown numericUpDownX1;
        private System.Windows.Forms.Label labelY2;
        private System.Windows.Forms.Label labelX2;
        private System.Windows.Forms.NumericUpDown numericUpDownY2;
        private System.Windows.Forms.NumericUpDown numericUpDownX2;
        private System.Windows.Forms.CheckBox checkBoxPt1;
        private System.Windows.Forms.CheckBox checkBoxPt2;
        private System.Windows.Forms.Button buttonSyncPts;
    }
}
