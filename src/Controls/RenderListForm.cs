/*
 * Side panel that lists render objects as draggable RenderControl rows, with a type picker and an
 * Add button above the rows and a RenderObjectEditor below. It connects the panel, the editor and
 * a RenderObjectManager. Focusing a row loads its context into the editor, and removing a row
 * deletes the object from the manager. Reordering rows or toggling one sends the panel's current
 * order back to the manager as the render list. Coordinates picked in the editor are raised
 * outward through focusCoords, and incoming mouse coordinates are passed down to the editor only
 * while tracking.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Norvetix.Models;
using Norvetix.Render;

namespace Norvetix.Controls
{
	public class RenderListForm : Form
	{
		public delegate void FocusCoordsHandler(int x, int y);
		/// <summary>
		/// SetFocusCoords invokes this without a null check, so a subscriber must be attached
		/// before the editor reports coordinates.
		/// </summary>
		public event FocusCoordsHandler focusCoords;
		
		private RenderObjectManager _om;
		
		private System.ComponentModel.IContainer components;
		private ComboBox comboBoxTypes;
		private Button buttonAdd;
		private DraggableFlowLayoutPanel flowLayoutPanel;
		private RenderObjectEditor renderObjectEditor;
		
		public RenderListForm(RenderObjectManager om)
		{
			_om = om;

			InitializeComponent();
			flowLayoutPanel.OrderChanged += FlowLayoutPanel_OrderChanged;
			flowLayoutPanel.ObjectRemoved += FlowLayoutPanel_ObjectRemoved;
			flowLayoutPanel.FocusChanged += FlowLayoutPanel_FocusChanged;
			
			renderObjectEditor.ObjectChanged += OnEditedObjectChanged;
			renderObjectEditor.ObjectEnabledChanged += OnObjectChangedEnabled;
			// The editor stays disabled until a row is focused, and is disabled again whenever a
			// row is removed.
			renderObjectEditor.Enabled = false;
			renderObjectEditor.focusCoords += SetFocusCoords;
			// Lets the form's KeyDown handler see PageUp, PageDown, Home and End even when a child
			// control has focus.
			KeyPreview = true;
		}
		
		void RenderListForm_Load(object sender, EventArgs e)
		{
			this.SuspendLayout();
			Utils.AddEnumValuesToComboBox<RenderObjectType>(comboBoxTypes);
			this.ResumeLayout();
		}
		
		void OnEditedObjectChanged()
		{
			flowLayoutPanel.RefreshFocusedControl();
		}
		
		public void SetFocusCoords(int x, int y)
		{
			focusCoords(x,y);
		}
		
		void OnObjectChangedEnabled()
		{
			// The toggled row and the editor are refreshed first, then the whole list is resent so
			// the manager receives the rows in their current order.
			flowLayoutPanel.RefreshFocusedControl();
			renderObjectEditor.RefreshControls();
			ResendSettingsList();
		}
		
		public void TrackingMouseCoords(ref System.Drawing.Point pt, bool tracking)
		{
			if (tracking) {
				renderObjectEditor.SetCoords(ref pt, tracking);
			}
		}
		
		void FlowLayoutPanel_FocusChanged(object sender, object data)
		{
			RenderObjectContext ctx = (RenderObjectContext)data;
			renderObjectEditor.Enabled = true;
			renderObjectEditor.PutSettings(ctx);
		}
		
		void FlowLayoutPanel_ObjectRemoved(object sender, object data) {
			// The editor drops the removed object before the context is deleted from the manager.
			renderObjectEditor.FocusRemoved();
			renderObjectEditor.Enabled = false;
			RenderObjectContext ctx = (RenderObjectContext)data;
			_om.DeleteRenderObject(ctx);
		}

		void FlowLayoutPanel_OrderChanged(object sender, DraggableFlowLayoutPanel.OrderChangedEventArgs e)
		{
			ResendSettingsList();
		}
		
		private void ResendSettingsList()
		{
			// The panel's data list gives the display order. Each item is cast to
			// RenderObjectContext, so every row must carry one.
			List<object> l1 = flowLayoutPanel.GetDataList();
			List<RenderObjectContext> l2 = new List<RenderObjectContext>();
			l1.ForEach(delegate(object obj) {
			           	l2.Add((RenderObjectContext)obj);
			           });
			_om.SetRenderSettingsList(l2, false);
		}
		
		void buttonAdd_Click(object sender, EventArgs e)
		{
			RenderObjectType type = (RenderObjectType)comboBoxTypes.SelectedValue;
			// The object is created in the manager first and only then shown as a new row at the
			// panel's insertion point.
			RenderObjectContext ctx = _om.CreateRenderObject(type);
			AddNewRenderControl(ctx);
			_om.SetRenderSettingsList(null, false);
		}
		
		private void AddNewRenderControl(RenderObjectContext ctx)
		{
			RenderControl prc = new RenderControl(ctx);
			prc.ObjectEnabledChanged += OnObjectChangedEnabled;
			flowLayoutPanel.AddControl(prc);
		}

        void comboBoxTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        public void ClearList()
        {
			// The data is collected before the rows are cleared, because the list is read from the
			// rows themselves.
			List<object> l1 = flowLayoutPanel.GetDataList();
            flowLayoutPanel.ClearControls();
			l1.ForEach(delegate(object obj) {
			           	   _om.DeleteRenderObject((RenderObjectContext)obj);
			           });
        }

        public void RefreshList()
        {
			List<RenderObjectContext> roc = _om.GetRenderContextList();
			this.SuspendLayout();
			// Existing rows are not removed here, so call ClearList first to avoid duplicate rows.
			foreach (RenderObjectContext r in roc) {
				AddNewRenderControl(r);
			}
			_om.SetRenderSettingsList(null, false);
			this.ResumeLayout();
		}

        public void RefreshControls()
        {

            flowLayoutPanel.RefreshControls();
        }
        
        void RenderListForm_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode) {
				case Keys.PageUp:
					flowLayoutPanel.SetFocusPrev();
					break;
				case Keys.PageDown:
					flowLayoutPanel.SetFocusNext();
					break;
				case Keys.Home:
					flowLayoutPanel.SetFocusFirst();
					break;
				case Keys.End:
					flowLayoutPanel.SetFocusLast();
					break;
			}
		}
		void RenderListForm_Resize(object sender, EventArgs e)
		{
			if (flowLayoutPanel != null) {
				// The panel height follows the form height minus 296. With the designer's height
				// of 1000 this gives 704, which matches the initial panel size. Minimum and
				// maximum are set to the same value because otherwise they would clamp the new
				// size.
				flowLayoutPanel.Size = new Size(flowLayoutPanel.Width, Height - 296);
				flowLayoutPanel.MinimumSize = new Size(flowLayoutPanel.Width, Height - 296);
				flowLayoutPanel.MaximumSize = new Size(flowLayoutPanel.Width, Height - 296);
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
			this.comboBoxTypes = new ComboBox();
			this.buttonAdd = new Button();
			this.flowLayoutPanel = new DraggableFlowLayoutPanel();
			this.renderObjectEditor = new RenderObjectEditor();
			this.SuspendLayout();
			// 
			// comboBoxTypes
			// 
			this.comboBoxTypes.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxTypes.FormattingEnabled = true;
			this.comboBoxTypes.Location = new System.Drawing.Point(13, 12);
			this.comboBoxTypes.Name = "comboBoxTypes";
			this.comboBoxTypes.Size = new Size(121, 21);
			this.comboBoxTypes.TabIndex = 0;
			this.comboBoxTypes.SelectedIndexChanged += new EventHandler(this.comboBoxTypes_SelectedIndexChanged);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(140, 12);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new Size(75, 23);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.Text = "Add";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
			// 
			// flowLayoutPanel
			// 
			this.flowLayoutPanel.AllowDrop = true;
			this.flowLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.flowLayoutPanel.AutoScroll = true;
			this.flowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
			this.flowLayoutPanel.Location = new System.Drawing.Point(0, 41);
			this.flowLayoutPanel.Margin = new Padding(0);
			this.flowLayoutPanel.MaximumSize = new Size(240, 704);
			this.flowLayoutPanel.MinimumSize = new Size(240, 704);
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			this.flowLayoutPanel.Size = new Size(240, 704);
			this.flowLayoutPanel.TabIndex = 2;
			this.flowLayoutPanel.WrapContents = false;
			// 
			// renderObjectEditor
			// 
			this.renderObjectEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.renderObjectEditor.BorderStyle = BorderStyle.FixedSingle;
			this.renderObjectEditor.Location = new System.Drawing.Point(0, 750);
			this.renderObjectEditor.Name = "renderObjectEditor";
			this.renderObjectEditor.Size = new Size(240, 250);
			this.renderObjectEditor.TabIndex = 3;
			// 
			// RenderListForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.ClientSize = new Size(240, 1000);
			this.ControlBox = false;
			this.Controls.Add(this.renderObjectEditor);
			this.Controls.Add(this.flowLayoutPanel);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.comboBoxTypes);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "RenderListForm";
			this.Load += new EventHandler(this.RenderListForm_Load);
			this.KeyDown += new KeyEventHandler(this.RenderListForm_KeyDown);
			this.Resize += new EventHandler(this.RenderListForm_Resize);
			this.ResumeLayout(false);
		}
	}
}
