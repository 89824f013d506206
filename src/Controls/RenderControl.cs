/*
 * One row of the render-object list, made of a close button, an On/Off toggle button and a bold
 * title. It wraps a RenderObjectContext passed through the base constructor. When the row loads or
 * gains focus, it reloads that context's settings and shows them. Flipping the toggle enables or
 * disables the object and raises ObjectEnabledChanged so the owning list can react.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvetix.Models;

namespace Norvetix.Controls
{
	public class RenderControl : DraggableUserControl
	{
        public delegate void OnChangeEventHandler();
        public event OnChangeEventHandler ObjectEnabledChanged;
        
		private RenderObjectContext _ctx;
		/// <summary>
		/// True while RefreshControl writes the checkbox. The CheckedChanged handler then updates
		/// only the caption and does not push the value back into the context.
		/// </summary>
		private bool _refreshing;
		
		private System.ComponentModel.IContainer components;
		private Label labelDisplayName;
		private Button buttonClose;
		private CheckBox checkBoxEnabled;
		
		public RenderControl(object obj = null) : base(obj)
		{
			InitializeComponent();
			MakeLabelsFocusable();
			MakeControlsDraggable();
		}
		
		void RenderControl_Load(object sender, EventArgs e)
		{
			RefreshControl();
		}
		
		void RenderControl_Enter(object sender, EventArgs e)
		{
			RefreshControl();
		}
		
		void buttonClose_Click(object sender, EventArgs e)
		{
			RemoveSelf();
		}
		
		void checkBoxEnabled_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxEnabled.Checked) {
				checkBoxEnabled.Text = "On";
			} else {
				checkBoxEnabled.Text = "Off";
			}
			
			// The context also needs a subscriber here: with no ObjectEnabledChanged handler
			// attached, toggling changes only the caption.
			if (!_refreshing && ObjectEnabledChanged != null) {
				_ctx.Enable(checkBoxEnabled.Checked);
				ObjectEnabledChanged();
			}
		}
		
		public override void SetData(object data)
		{
			// Any non-null value that is not a RenderObjectContext throws on this cast. This
			// override is reached from the base constructor, before InitializeComponent runs.
			_ctx = (RenderObjectContext)data;
			Data = _ctx;
		}
		
		public override void RefreshControl()
		{
			// Settings are pulled from the context first, so the title and the toggle show its
			// current values.
			RefreshSettings();
			_refreshing = true;
			SetTitle();
			checkBoxEnabled.Checked = _ctx.settings.Enabled;
			_refreshing = false;
		}
		
		private void RefreshSettings()
		{
			_ctx.GetSettings();
		}
		
		private void PutSettings()
		{
			_ctx.SetSettings();
		}
		
		private void SetTitle()
		{
			// RenderPoint objects are titled by their animation and all others by their object
			// type. For example, a point with PulseWave at X1=10, Y1=20 reads "PulseWave (10,20)".
			if (_ctx.settings.ObjectType == RenderObjectType.RenderPoint) {
				labelDisplayName.Text = string.Format("{0} ({1},{2})",
				                                      _ctx.settings.Animation.ToString(),
				                                      _ctx.settings.X1, _ctx.settings.Y1);
			} else {
				labelDisplayName.Text = string.Format("{0} ({1},{2})",
				                                      _ctx.settings.ObjectType,
				                                      _ctx.settings.X1,_ctx.settings.Y1);
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.labelDisplayName = new Label();
			this.buttonClose = new Button();
			this.checkBoxEnabled = new CheckBox();
			this.SuspendLayout();
			// 
			// labelDisplayName
			// 
			this.labelDisplayName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.labelDisplayName.AutoSize = true;
			this.labelDisplayName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelDisplayName.Location = new Point(57, 6);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.Size = new Size(75, 13);
			this.labelDisplayName.TabIndex = 13;
			this.labelDisplayName.Text = "Pulse Wave";
			// 
			// buttonClose
			// 
			this.buttonClose.ForeColor = Color.Red;
			this.buttonClose.Location = new Point(0, 0);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new Size(24, 24);
			this.buttonClose.TabIndex = 15;
			this.buttonClose.Text = "X";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
			// 
			// checkBoxEnabled
			// 
			this.checkBoxEnabled.Appearance = Appearance.Button;
			this.checkBoxEnabled.Location = new Point(24, 0);
			this.checkBoxEnabled.Name = "checkBoxEnabled";
			this.checkBoxEnabled.Size = new Size(32, 24);
			this.checkBoxEnabled.TabIndex = 17;
			this.checkBoxEnabled.Text = "Off";
			this.checkBoxEnabled.UseVisualStyleBackColor = true;
			this.checkBoxEnabled.CheckedChanged += new EventHandler(this.checkBoxEnabled_CheckedChanged);
			// 
			// RenderControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxEnabled);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.labelDisplayName);
			this.Name = "RenderControl";
			this.Size = new Size(224, 24);
			this.Load += new EventHandler(this.RenderControl_Load);
			this.Enter += new EventHandler(this.RenderControl_Enter);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
