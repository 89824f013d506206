/*
 * Lets the user reorder the panel's child controls by dragging one over another. Each child gets
 * mouse and drag handlers when it is added and loses them when removed. Pressing the mouse on a
 * child starts a move drag carrying that child. When the drag passes over a sibling in this panel,
 * the dragged child takes the sibling's index and OrderChanged is raised.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Norvetix.Controls
{
    public class DraggableFlowLayoutPanel : FlowLayoutPanel
    {
        public class OrderChangedEventArgs : EventArgs
        {
        }

        public delegate void OrderChangedEventHandler(object sender, OrderChangedEventArgs e);
        public event OrderChangedEventHandler OrderChanged;

        private IContainer components;

        public DraggableFlowLayoutPanel()
        {
            InitializeComponent();
            this.AllowDrop = true;
            this.ControlAdded += DraggableFlowLayoutPanel_ControlAdded;
            this.ControlRemoved += DraggableFlowLayoutPanel_ControlRemoved;
            this.DragEnter += new DragEventHandler(DraggableFlowLayoutPanel_DragEnter);
            this.MouseDown += new MouseEventHandler(DraggableFlowLayoutPanel_MouseDown);        
        }

        void DraggableFlowLayoutPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // The dragged data is the panel itself, whose parent is not this panel, so
            // RenderObject_DragOver does not reorder anything for it.
            this.DoDragDrop(sender, DragDropEffects.Move);
        }

        void DraggableFlowLayoutPanel_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        void DraggableFlowLayoutPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            // Every added child becomes both a drag source and a drop target for reordering.
            e.Control.MouseDown += new MouseEventHandler(RenderObject_MouseDown);
            e.Control.DragOver += new DragEventHandler(RenderObject_DragOver);
        }

        void DraggableFlowLayoutPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            // A new delegate instance still unsubscribes, because delegates compare equal by
            // target and method.
            e.Control.MouseDown -= new MouseEventHandler(RenderObject_MouseDown);
            e.Control.DragOver -= new DragEventHandler(RenderObject_DragOver);
        }

        void RenderObject_MouseDown(object sender, MouseEventArgs e)
        {
            Control c = sender as Control;
            c.DoDragDrop(sender, DragDropEffects.Move);
        }

        void RenderObject_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data != null)
            {
                string[] fmts = e.Data.GetFormats();
                // Only the first listed format is read, and the result is kept only if it is a
                // Control.
                Control data = e.Data.GetData(fmts[0]) as Control;
                
                // The parent check limits reordering to this panel's own children.
                if (data != null && data.Parent == this)
                {
                    // With children A, B, C at 0, 1, 2, dragging A over C gives index 2, so the
                    // order becomes B, C, A.
                    int index = this.Controls.GetChildIndex((sender as Control));
                    this.Controls.SetChildIndex(data, index);
                    OnOrderChanged(new OrderChangedEventArgs());
                }
            }
        }

        protected virtual void OnOrderChanged(OrderChangedEventArgs e)
        {
            // Copying to a local keeps the null check and the call on the same delegate, even if a
            // handler unsubscribes in between.
            OrderChangedEventHandler handler = OrderChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }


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
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
