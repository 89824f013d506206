/*
 * Base class for list items that carry one data object and pass mouse-down and drag-over events on
 * to handlers that the owner assigns. Subclasses create their child controls first and then call
 * the protected helpers. Those helpers make clicks on child labels focus the item, and make
 * mouse-downs on labels reach the same handler as the item itself.
 */
using System.Windows.Forms;

namespace Norvetix.Controls
{
    public class DraggableUserControl : UserControl
    {
		public object Data;
		/// <summary>
		/// These are public delegate fields, not events, so the owner can set or replace them
		/// directly. Both are null-checked before they are invoked.
		/// </summary>
		public MouseEventHandler OnMouseDownClick;
		public DragEventHandler OnDragOverEvent;
		private System.ComponentModel.IContainer components;

        public DraggableUserControl()
        {
            MouseDown += Draggable_MouseDown;
            DragOver += Draggable_DragOver;
        }

        /// <summary>
        /// This constructor sets the data through the virtual SetData and also enables dropping.
        /// The override runs before the subclass constructor body, so it must not depend on
        /// anything that body creates.
        /// </summary>
        public DraggableUserControl(object data) { 
        	SetData(data);
        	AllowDrop = true;
        	MouseDown += Draggable_MouseDown;
            DragOver += Draggable_DragOver;
        }
        
		public void Draggable_MouseDown(object sender, MouseEventArgs e)
		{
			// The handler receives this control as sender, not the original sender, so mouse-downs
			// forwarded from child labels report the item itself.
			Focus();
			if (OnMouseDownClick != null)
				OnMouseDownClick(this, e);
		}

		public void Draggable_DragOver(object sender, DragEventArgs e)
		{
			if (OnDragOverEvent != null)
				OnDragOverEvent(sender, e);
		}
		
		protected void MakeLabelsFocusable() {
			// Only direct child Labels are hooked, so call this after the children have been
			// added.
			foreach (Control c in Controls) {
				if (c is System.Windows.Forms.Label) {
					c.MouseClick += delegate { Focus(); };
				}
			}
		}
		
		protected void MakeControlsDraggable() {
			foreach (Control c in Controls) {
				if (c is System.Windows.Forms.Label) {
					c.MouseDown += Draggable_MouseDown;
				}
			}
		}

		public virtual void SetData(object data) { Data = data; }
		
		public virtual object GetData() { return Data; }
		
		public virtual void RefreshControl() {}
		
		/// <summary>
		/// Requires the control to be inside a parent at the time of the call.
		/// </summary>
		protected void RemoveSelf() { Parent.Controls.Remove(this); }
		
		public virtual void DataChanged() {}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Margin = new Padding(0, 3, 0, 3);
			this.Name = "DraggableUserControl";
			this.Size = new System.Drawing.Size(0, 0);
			this.ResumeLayout(false);
		}
    }
}
