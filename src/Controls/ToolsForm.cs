/*
 * Holds the media buttons and a list of editors, one per render object, that can be reordered by
 * dragging, and passes changes up to the parent MainForm. Adding, removing or reordering editors
 * in the flow panel calls the parent's SetObjects, except while SetRenderObjects is loading a
 * list. At Load the media control's events are wired to the parent's handlers. The form tracks one
 * highlighted editor, with its original back color and child index. Mouse coordinates go to that
 * editor, and when it is removed the highlight moves to a neighbour.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Norvetix.Properties;

namespace Norvetix.Controls
{
    public class ToolsForm : Form
    {
        /// <summary>
        /// The highlighted editor, or null when none is highlighted.
        /// </summary>
        private RenderObjectControl _lastFocusedControl;

        /// <summary>
        /// The highlighted editor's own color, painted back when another editor takes the
        /// highlight.
        /// </summary>
        private Color _lastBackColor;

        /// <summary>
        /// The highlighted editor's position in the flow panel; -1 means the panel is empty.
        /// </summary>
        private int _lastChildIndex;

        /// <summary>
        /// True while SetRenderObjects rebuilds the list, so each single add or remove does not
        /// push a partial list to the parent.
        /// </summary>
        private bool _loading;

        private MainForm _parent;

        private IContainer components;

        private Button buttonAdd;

        private DraggableFlowLayoutPanel flowLayoutPanel;

        private SimpleMediaControl simpleMediaControl;

        private Button buttonResetCaches;

        public ToolsForm(MainForm parent)
        {
            this.MdiParent = parent;
            InitializeComponent();

            _parent = parent;
            this._lastFocusedControl = null;
            this._lastChildIndex = -1;
        }

        private void ToolsForm_Load(object sender, System.EventArgs e)
        {
            // From here on, every change to the panel's children sends the current list to the
            // parent through ParentSetObjects.
            this.flowLayoutPanel.ControlAdded += new ControlEventHandler(RenderObjectControl_Added);
            this.flowLayoutPanel.ControlRemoved += new ControlEventHandler(RenderObjectControl_Removed);
            this.flowLayoutPanel.OrderChanged += (sen, evt) =>
            {
                this.ParentSetObjects();
            };

            this.simpleMediaControl.Play += _parent.OnMediaStart;
            // Pause and Stop both go to the parent's OnMediaStop.
            this.simpleMediaControl.Pause += _parent.OnMediaStop;
            this.simpleMediaControl.Stop += _parent.OnMediaStop;
            this.simpleMediaControl.Next += _parent.OnMediaNext;
            this.simpleMediaControl.Prev += _parent.OnMediaPrev;
            this.simpleMediaControl.Begin += _parent.OnMediaBegin;
            this.simpleMediaControl.End += _parent.OnMediaEnd;
        }

        private void ParentSetObjects()
        {
            if (!_loading)
                _parent.SetObjects();
        }

        private void RenderObjectControl_Added(object sender, System.EventArgs e)
        {
            this.ParentSetObjects();
        }

        /// <summary>
        /// When the highlighted editor is removed, the highlight moves to the editor now at its old
        /// index. If the removed editor was the last one, the highlight moves to the new last
        /// editor. For example, with five editors, removing index 2 moves the former index 3 to
        /// index 2, and that editor is focused. Removing index 4 leaves a count of 4, which equals
        /// the stored index, so index 3 is focused.
        /// </summary>
        private void RenderObjectControl_Removed(object sender, System.EventArgs e)
        {
            var evt = e as ControlEventArgs;
            var ctrl = evt.Control;
            if (ctrl != null)
            { 
                if (ctrl == this._lastFocusedControl)
                {
                    // Cleared before the new editor is focused, so no later SetFocusedControl call
                    // paints the saved color back onto the removed editor.
                    this._lastFocusedControl = null;

                    int count = this.flowLayoutPanel.Controls.Count;
                    if (count > 0)
                    {
                        int idx = this._lastChildIndex;
                        if (this._lastChildIndex == count)
                        {
                            // last control removed
                            idx--;
                        }
                        else if (this._lastChildIndex == 0)
                        {
                            idx = 0;
                        }

                        var focused_ctrl = this.flowLayoutPanel.Controls[idx];
                        focused_ctrl.Focus();
                        this._lastChildIndex = idx;
                    }
                    else
                    {
                        this._lastChildIndex = -1;
                    }
                }
                else if (this._lastFocusedControl != null)
                {
                    // The focused control moves up when an earlier one is removed.
                    this._lastChildIndex = this.flowLayoutPanel.Controls.GetChildIndex(this._lastFocusedControl);
                }
            }
            // Runs after the focus bookkeeping, so the parent's SetObjects sees the updated
            // highlight. It is skipped while loading.
            this.ParentSetObjects();
        }

        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            // A new editor starts with no render object. The Enter hook makes tabbing or clicking
            // into it take the highlight. Adding it raises ControlAdded, and so calls the parent's
            // SetObjects, before it is highlighted.
            var roc = new RenderObjectControl(null);
            roc.Enter += new System.EventHandler(this.RenderObjectControl_GotFocus);
            this.flowLayoutPanel.Controls.Add(roc);
            SetFocusedControl(roc);
        }

        /// <summary>
        /// Paints the previous editor's saved color back, then stores the new editor's color and
        /// index and paints it LemonChiffon.
        /// </summary>
        private void SetFocusedControl(RenderObjectControl ctrl)
        {
            if (_lastFocusedControl != null)
                _lastFocusedControl.BackColor = _lastBackColor;

            if (ctrl != null)
            {
                this._lastBackColor = ctrl.BackColor;
                this._lastFocusedControl = ctrl;
                this._lastChildIndex = this.flowLayoutPanel.Controls.GetChildIndex(ctrl);
                ctrl.BackColor = Color.LemonChiffon;
            }
        }

        /// <summary>
        /// Coordinates are dropped unless tracking is on and an editor is highlighted.
        /// </summary>
        public void TrackingMouseCoords(int x, int y, bool tracking)
        {
            if (tracking)
            {
                if (_lastFocusedControl != null)
                {
                    _lastFocusedControl.SetCoords(x, y);
                }
            }
        }

        /// <summary>
        /// The list follows the panel's child order, which is the order the user set by dragging.
        /// </summary>
        public System.Collections.Generic.List<Models.RenderObjectBase> GetRenderObjects()
        {
            var list = new System.Collections.Generic.List<Models.RenderObjectBase>();
            foreach (Control ctrl in this.flowLayoutPanel.Controls)
            {
                if (ctrl is RenderObjectControl)
                {
                    var roc = ctrl as RenderObjectControl;
                    list.Add(roc.GetRenderObject());
                }
            }

            return list;
        }

        /// <summary>
        /// An empty list changes nothing and the current editors stay. Otherwise each object is
        /// Init'ed and wrapped, the last one ends up highlighted, and the parent gets one
        /// SetObjects call at the end instead of one per change.
        /// </summary>
        public void SetRenderObjects(System.Collections.Generic.List<Models.RenderObjectBase> list)
        {
            if (list.Count > 0)
            {
                _loading = true;

                ClearRenderObjects();

                foreach (var obj in list)
                {
                    obj.Init();

                    var roc = new RenderObjectControl(obj);
                    roc.Enter += new System.EventHandler(this.RenderObjectControl_GotFocus);
                    this.flowLayoutPanel.Controls.Add(roc);

                    SetFocusedControl(roc);
                }

                _loading = false;

                ParentSetObjects();
            }
        }

        /// <summary>
        /// The loop reads index 0 until the panel is empty, so every child must be a
        /// RenderObjectControl whose RemoveSelf takes it out of the panel. Outside a load, each
        /// removal calls the parent's SetObjects.
        /// </summary>
        public void ClearRenderObjects()
        {
            while (this.flowLayoutPanel.Controls.Count > 0)
            {
                var ctrl = (RenderObjectControl)this.flowLayoutPanel.Controls[0];
                ctrl.RemoveSelf();
            }
        }

        public void RenderObjectControl_GotFocus(object sender, System.EventArgs e)
        {
            var ctrl = (RenderObjectControl)sender;
            SetFocusedControl(ctrl);
        }

        /// <summary>
        /// Asks every editor to run UpdateMaxXY.
        /// </summary>
        public void RenderPlateChanged()
        {
            foreach (Control ctrl in this.flowLayoutPanel.Controls)
            {
                if (ctrl is RenderObjectControl)
                {
                    var roc = ctrl as RenderObjectControl;
                    roc.UpdateMaxXY();
                }
            }
        }

        private void buttonResetCaches_Click(System.Object sender, System.EventArgs e)
        {
            _parent.ResetRender();
        }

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
            this.buttonAdd = new Button();
            this.simpleMediaControl = new SimpleMediaControl();
            this.flowLayoutPanel = new DraggableFlowLayoutPanel();
            this.buttonResetCaches = new Button();
            this.SuspendLayout();
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonAdd.Location = new Point(1, 33);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(189, 33);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add Object";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // simpleMediaControl
            // 
            this.simpleMediaControl.Location = new Point(1, 2);
            this.simpleMediaControl.Name = "simpleMediaControl";
            this.simpleMediaControl.Size = new Size(206, 29);
            this.simpleMediaControl.TabIndex = 0;
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AllowDrop = true;
            this.flowLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.flowLayoutPanel.AutoSize = true;
            this.flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new Point(1, 67);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new Size(222, 203);
            this.flowLayoutPanel.TabIndex = 1;
            // 
            // buttonResetCaches
            // 
            this.buttonResetCaches.Image = Resources.refresh_16xLG;
            this.buttonResetCaches.Location = new Point(191, 33);
            this.buttonResetCaches.Name = "buttonResetCaches";
            this.buttonResetCaches.Size = new Size(33, 33);
            this.buttonResetCaches.TabIndex = 2;
            this.buttonResetCaches.UseVisualStyleBackColor = true;
            this.buttonResetCaches.Click += new System.EventHandler(this.buttonResetCaches_Click);
            // 
            // ToolsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(224, 890);
            this.ControlBox = false;
            this.Controls.Add(this.buttonResetCaches);
            this.Controls.Add(this.simpleMediaControl);
            this.Controls.Add(this.flowLayoutPanel);
            this.Controls.Add(this.buttonAdd);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ToolsForm";
            this.Load += new System.EventHandler(this.ToolsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
