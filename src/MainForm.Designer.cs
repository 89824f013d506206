using System.Drawing;
using System.Windows.Forms;
using Norvetix.Controls;

namespace Norvetix
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSaveImage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSaveProject = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOpenProject = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelSize = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSizeSelector = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelGamma = new System.Windows.Forms.ToolStripLabel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelMouseCoords = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripFramerate = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.numericUpDownGamma = new System.Windows.Forms.NumericUpDown();
            this.labelFrameRate = new System.Windows.Forms.Label();
            this.numericUpDownFrameRate = new System.Windows.Forms.NumericUpDown();
            this.buttonToggleFrameRateTest = new System.Windows.Forms.Button();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGamma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrameRate)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSaveImage,
            this.toolStripButton1,
            this.toolStripButtonSaveProject,
            this.toolStripButtonOpenProject,
            this.toolStripLabelSize,
            this.toolStripSizeSelector,
            this.toolStripLabelGamma});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1008, 25);
            this.toolStrip.TabIndex = 4;
            // 
            // toolStripButtonSaveImage
            // 
            this.toolStripButtonSaveImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSaveImage.Image = global::Norvetix.Properties.Resources.saveHS;
            this.toolStripButtonSaveImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSaveImage.Name = "toolStripButtonSaveImage";
            this.toolStripButtonSaveImage.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSaveImage.Text = "Save Image";
            this.toolStripButtonSaveImage.Click += new System.EventHandler(this.toolStripButtonSaveImage_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Norvetix.Properties.Resources.Video;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Save Video";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButtonSaveVideo_Click);
            // 
            // toolStripButtonSaveProject
            // 
            this.toolStripButtonSaveProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSaveProject.Image = global::Norvetix.Properties.Resources.SaveAllHS;
            this.toolStripButtonSaveProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSaveProject.Name = "toolStripButtonSaveProject";
            this.toolStripButtonSaveProject.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSaveProject.Text = "Save Project";
            this.toolStripButtonSaveProject.Click += new System.EventHandler(this.toolStripButtonSaveProject_Click);
            // 
            // toolStripButtonOpenProject
            // 
            this.toolStripButtonOpenProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOpenProject.Image = global::Norvetix.Properties.Resources.OpenSelectedItemHS;
            this.toolStripButtonOpenProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOpenProject.Name = "toolStripButtonOpenProject";
            this.toolStripButtonOpenProject.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonOpenProject.Text = "Load Project";
            this.toolStripButtonOpenProject.Click += new System.EventHandler(this.toolStripButtonOpenProject_Click);
            // 
            // toolStripLabelSize
            // 
            this.toolStripLabelSize.Name = "toolStripLabelSize";
            this.toolStripLabelSize.Size = new System.Drawing.Size(77, 22);
            this.toolStripLabelSize.Text = "Drawing Size:";
            // 
            // toolStripSizeSelector
            // 
            this.toolStripSizeSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripSizeSelector.Name = "toolStripSizeSelector";
            this.toolStripSizeSelector.Size = new System.Drawing.Size(80, 25);
            this.toolStripSizeSelector.SelectedIndexChanged += new System.EventHandler(this.toolStripSizeSelector_SelectedIndexChanged);
            // 
            // toolStripLabelGamma
            // 
            this.toolStripLabelGamma.Name = "toolStripLabelGamma";
            this.toolStripLabelGamma.Size = new System.Drawing.Size(52, 22);
            this.toolStripLabelGamma.Text = "Gamma:";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelMouseCoords,
            this.toolStripStatusLabel,
            this.toolStripFramerate,
            this.toolStripStatusLabel1});
            this.statusStrip.Location = new System.Drawing.Point(0, 899);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1008, 22);
            this.statusStrip.TabIndex = 6;
            // 
            // toolStripStatusLabelMouseCoords
            // 
            this.toolStripStatusLabelMouseCoords.Name = "toolStripStatusLabelMouseCoords";
            this.toolStripStatusLabelMouseCoords.Size = new System.Drawing.Size(46, 17);
            this.toolStripStatusLabelMouseCoords.Text = "Mouse:";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(26, 17);
            this.toolStripStatusLabel.Text = "FPS";
            // 
            // toolStripFramerate
            // 
            this.toolStripFramerate.Name = "toolStripFrameRate";
            this.toolStripFramerate.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // numericUpDownGamma
            // 
            this.numericUpDownGamma.DecimalPlaces = 1;
            this.numericUpDownGamma.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownGamma.Location = new System.Drawing.Point(315, 3);
            this.numericUpDownGamma.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            65536});
            this.numericUpDownGamma.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownGamma.Name = "numericUpDownGamma";
            this.numericUpDownGamma.ReadOnly = true;
            this.numericUpDownGamma.Size = new System.Drawing.Size(48, 20);
            this.numericUpDownGamma.TabIndex = 8;
            this.numericUpDownGamma.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownGamma.ValueChanged += new System.EventHandler(this.numericUpDownGamma_ValueChanged);
            // 
            // labelFrameRate
            // 
            this.labelFrameRate.AutoSize = true;
            this.labelFrameRate.Location = new System.Drawing.Point(369, 5);
            this.labelFrameRate.Name = "labelFrameRate";
            this.labelFrameRate.Size = new System.Drawing.Size(65, 13);
            this.labelFrameRate.TabIndex = 10;
            this.labelFrameRate.Text = "Frame Rate:";
            // 
            // numericUpDownFrameRate
            // 
            this.numericUpDownFrameRate.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownFrameRate.Location = new System.Drawing.Point(440, 3);
            this.numericUpDownFrameRate.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownFrameRate.Name = "numericUpDownFrameRate";
            this.numericUpDownFrameRate.ReadOnly = true;
            this.numericUpDownFrameRate.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownFrameRate.TabIndex = 11;
            this.numericUpDownFrameRate.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownFrameRate.ValueChanged += new System.EventHandler(this.numericUpDownFrameRate_ValueChanged);
            // 
            // buttonToggleFrameRateTest
            // 
            this.buttonToggleFrameRateTest.Location = new System.Drawing.Point(496, 1);
            this.buttonToggleFrameRateTest.Name = "buttonToggleFrameRateTest";
            this.buttonToggleFrameRateTest.Size = new System.Drawing.Size(100, 23);
            this.buttonToggleFrameRateTest.TabIndex = 12;
            this.buttonToggleFrameRateTest.Text = "Frame Rate Test";
            this.buttonToggleFrameRateTest.UseVisualStyleBackColor = true;
            this.buttonToggleFrameRateTest.Click += new System.EventHandler(this.buttonToggleFrameRateTest_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 921);
            this.Controls.Add(this.buttonToggleFrameRateTest);
            this.Controls.Add(this.numericUpDownFrameRate);
            this.Controls.Add(this.labelFrameRate);
            this.Controls.Add(this.numericUpDownGamma);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.DoubleBuffered = true;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "MainForm";
            this.Text = "Norvetix";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGamma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrameRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ToolStrip toolStrip;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripStatusLabel toolStripFramerate;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripComboBox toolStripSizeSelector;
        private ToolStripLabel toolStripLabelSize;
        private ToolStripButton toolStripButtonSaveImage;
        private SaveFileDialog saveFileDialog;
        private OpenFileDialog openFileDialog;
        private ToolStripButton toolStripButtonSaveProject;
        private ToolStripButton toolStripButtonOpenProject;
        private ToolStripButton toolStripButton1;
        private ToolStripLabel toolStripLabelGamma;
        private NumericUpDown numericUpDownGamma;
        private ToolStripStatusLabel toolStripStatusLabelMouseCoords;
        private Label labelFrameRate;
        private NumericUpDown numericUpDownFrameRate;
        private Button buttonToggleFrameRateTest;
    }
}
