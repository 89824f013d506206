/*
 * MDI child form that shows the render engine's current frame and reports mouse positions. Render
 * takes the frame from the engine, applies the form's gamma to it once, and draws it through a
 * buffered graphics surface. Mouse handlers clamp coordinates to the client area and raise
 * mouseCoords. Moving with the left button held also restarts the engine's frame loop and redraws
 * at once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using Norvetix.Models;
using Norvetix.Render;

namespace Norvetix
{
	public class PlateForm : Form
	{
		
		public delegate void TrackingMouseCoordsHandler(int x, int y, bool tracking);
		
		/// <summary>
		/// Raised with clamped client coordinates and whether the left button is held.
		/// </summary>
		public event TrackingMouseCoordsHandler mouseCoords;
		
		#region Instance Variables
		
		private IContainer components;

		#region Graphics
		private BufferedGraphicsContext _buffContext;
		private BufferedGraphics _buff;
		private Point _paintOrigin;
		private Point[] _paraDest;
		private ImageAttributes _attrs;
		private float _gamma;
		
		private bool _tracking;
		
		#endregion
		
		#endregion

		#region Properties

		public float Gamma
		{
			get { return _gamma; }
			set { _gamma = value; GetAttrs(false); }
		}

		#endregion
		

		#region Constructors
		
		///<summary>Constructor.</summary>
		public PlateForm(Form parent)
		{
			InitializeComponent();
			MdiParent = parent;
		}
		
		void PlateForm_Load(object sender, EventArgs e)
		{
			_buffContext = BufferedGraphicsManager.Current;
			_paintOrigin = new Point(0,0);
			// Under Mono an MDI child's client area is only right once its window exists.
			GetAttrs(true);
		}
		#endregion
		
		void PlateForm_Resize(object sender, EventArgs e)
		{
			GetAttrs(true);
		}
		
		/// <summary>
		/// Rebuilds the attributes and destination points only when none exist or force is set, as
		/// on load and resize; gamma is reapplied on every call, but only when positive.
		/// </summary>
		private ImageAttributes GetAttrs(bool force=false)
		{
			if (_attrs == null || force)
			{
				if (_attrs != null) _attrs.Dispose();
				_attrs = new ImageAttributes();
				_paraDest = new Point[3]{
					new Point(0, 0),
					new Point(ClientRectangle.Width, 0),
					new Point(0, ClientRectangle.Height)
				};
			}
			if (Gamma > 0)
			{
				_attrs.SetGamma(Gamma, ColorAdjustType.Bitmap);
			}
			return _attrs;
		}
		
		///<Summary>Renders the current screen state.</Summary>
		public void Render()
		{
			LockableBitmap frame = RenderEngine.engine.GetCurrentFrame();
			
			// A frame Gamma of 0 marks the frame as not yet adjusted, so the gamma pass runs at
			// most once per frame.
			if (frame.Gamma == 0 && Gamma != frame.Gamma)
			{
				using (Graphics gfx = Graphics.FromImage(frame.bmp))
				{
					gfx.DrawImage(frame.bmp, _paraDest, ClientRectangle, GraphicsUnit.Pixel, GetAttrs());
				}
				
				frame.Gamma = Gamma;
			}
			
			using (Graphics target = this.CreateGraphics())
			using(_buff = _buffContext.Allocate(target, ClientRectangle))
			{
				_buff.Graphics.DrawImageUnscaled(frame.bmp, ClientRectangle);
				_buff.Render(target);
			}
		}
		
		
		private void PlateForm_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				_tracking = true;

				int x = Utils.Range(0, ClientRectangle.Width-1, e.X);
				int y = Utils.Range(0, ClientRectangle.Height-1, e.Y);
				
				// Pressing starts tracking and reports the press point right away.
				mouseCoords(x, y, _tracking);
			}
		}

		private void PlateForm_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				_tracking = false;
			}
		}

		private void PlateForm_MouseMove(object sender, MouseEventArgs e)
		{
			int x = Utils.Range(0, ClientRectangle.Width-1, e.X);
			int y = Utils.Range(0, ClientRectangle.Height-1, e.Y);
			
			mouseCoords(x, y, _tracking);
			
			// While dragging, the frame loop restarts and the form redraws without waiting for the
			// next paint.
			if (_tracking)
			{
				RenderEngine.engine.ResetFrameLoop();
				Render();
			}
		}
		
		void PlateForm_Paint(object sender, PaintEventArgs e)
		{
			Render();
		}
		#region Destructor
		///<summary>Destructor.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			if (_attrs != null) _attrs.Dispose();
			base.Dispose(disposing);
			
			
		}
		#endregion
		
		#region Windows Forms Designer
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PlateForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(320, 320);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PlateForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Plate";
			this.Load += new System.EventHandler(this.PlateForm_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PlateForm_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PlateForm_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PlateForm_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PlateForm_MouseUp);
			this.Resize += new System.EventHandler(this.PlateForm_Resize);
			this.ResumeLayout(false);
		}
		#endregion



	}
}
