using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelveVan {
	/// <summary>
	/// Specifies behavior of a DBAnim control when no bitmap has been assigned
	/// </summary>
	public enum DBAnimUnsetStyle {

		/// <summary>
		/// Control goes empty/invisible; drawing only the background
		/// </summary>
		Empty,

		/// <summary>
		/// Control displays an X in its foreground color
		/// </summary>
		Cross		
	}

	/// <summary>
	/// Displays/animates a single bitmap image
	/// </summary>
	[ToolboxBitmap(typeof(DBAnim), "DBAnim.bmp")]
	public class DBAnim : System.Windows.Forms.Control
	{
		/// <summary>
		/// This required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor for the DBAnim Control
		/// </summary>
		public DBAnim() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Name = "DBAnim";
			Size = new Size(128,128);
			// ResizeRedraw repaints the whole control on every size change, so the stretched image
			// and the cross always match the new bounds.
			SetStyle(ControlStyles.ResizeRedraw,true);
			// Double buffering stops flicker, because the background fill and the cross are
			// painted in separate steps.
			SetStyle(ControlStyles.DoubleBuffer,true);
			SetStyle(ControlStyles.UserPaint,true);

			_Style = DBAnimUnsetStyle.Cross;
			_Frame = null;			
		}

		private Bitmap _Frame;
		/// <summary>
		/// The frame (image) to show in the control.
		/// </summary>
		[Browsable(false)]
		public Bitmap Frame {
			get {return _Frame;}
			// Setting the frame does not repaint the control; call ShowFrame afterwards to see the
			// new image. The bitmap is held by reference and is never disposed here, so the caller
			// keeps ownership.
			set {_Frame = value;}
		}

		private DBAnimUnsetStyle _Style;
		/// <summary>
		/// Sets the behavior of the control when no Frame (image) is assigned; See DBAnimUnsetStyle
		/// </summary>
		[Description("The control's behavior when no bitmap is assigned; See DBAnim.UnsetStyle.")]
		[Category("DBAnim")]
		[Browsable(true)]
		public DBAnimUnsetStyle Style {
			get {return _Style;}
			set {_Style = value;}
		}

		protected override void OnPaint(PaintEventArgs e) {
			if (_Frame != null) {
				// The frame is stretched to the client size without keeping its aspect ratio.
				// Bilinear filtering smooths the result when it is scaled up or down.
				e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
				e.Graphics.DrawImage(_Frame,new Rectangle(0,0,Width,Height));
			}
			else {
				// Draw nothing; just a background-colored rectangle
				using(SolidBrush SBBG = new SolidBrush(BackColor)) {

					using(SolidBrush SBFG = new SolidBrush(ForeColor)) {

						e.Graphics.FillRectangle(SBBG,0,0,Width,Height);

						if (_Style == DBAnimUnsetStyle.Cross) {
							// Draw an X
							int x0 = 0*Width/16;
							// The cross is laid out on a 16x16 grid in integer arithmetic, and
							// each arm is one sixteenth wide at the edges. With Width 128, x1 = 8,
							// x3 = 64 and x5 = 120. On controls narrower than 16 pixels, x1 and x0
							// both become 0, so the arms collapse to nothing.
							int x1 = 1*Width/16;
							int x2 = 7*Width/16;
							int x3 = 8*Width/16;
							int x4 = 9*Width/16;
							int x5 = 15*Width/16;
							int x6 = 16*Width/16;

							int y0 = 0*Height/16;
							int y1 = 1*Height/16;
							int y2 = 7*Height/16;
							int y3 = 8*Height/16;
							int y4 = 9*Height/16;
							int y5 = 15*Height/16;
							int y6 = 16*Height/16;

							System.Drawing.Drawing2D.GraphicsPath GP;
							// The path is one closed outline around both diagonals, meeting near
							// the centre. The first point type, 0, starts the figure and every
							// later type, 1, is a line segment.
							GP = new System.Drawing.Drawing2D.GraphicsPath(new Point[]{
																						  new Point(x0,y0),
																						  new Point(x1,y0),
																						  new Point(x3,y2),
																						  new Point(x5,y0),
																						  new Point(x6,y0),
																						  new Point(x6,y1),
																						  new Point(x4,y3),
																						  new Point(x6,y5),
																						  new Point(x6,y6),
																						  new Point(x5,y6),
																						  new Point(x3,y4),
																						  new Point(x1,y6),
																						  new Point(x0,y6),
																						  new Point(x0,y5),
																						  new Point(x2,y3),
																						  new Point(x0,y1),
																						  new Point(x0,y0)}
								,new byte[]{0,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1}
								,System.Drawing.Drawing2D.FillMode.Alternate);
							e.Graphics.FillPath(SBFG,GP);
							GP.Dispose();
						}
					}
				}
			}
		}

		/// <summary>
		/// Event handler for resize; redraws the image
		/// </summary>
		private void DBAnim_Resize(object sender, System.EventArgs e) {
			ShowFrame();
		}

		/// <summary>
		/// Validates and updates the display.
		/// </summary>
		public void ShowFrame() {
			// Update forces the repaint to happen at once instead of waiting for the next idle
			// paint message.
			Invalidate();
			Update();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.Resize += new System.EventHandler(this.DBAnim_Resize);
		}
		#endregion
	}
}
