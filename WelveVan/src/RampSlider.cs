using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelveVan {
	/// <summary>
	/// Provides a stepped ramp slider (with sparkline) control
	/// </summary>
	[ToolboxBitmap(typeof(RampSlider), "RampSlider.bmp")]
	public class RampSlider : System.Windows.Forms.Control
	{
		/// <summary>
		/// This required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Default constructor
		/// </summary>
		public RampSlider() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Name = "RampSlider";
			Size = new Size(200,50);
			SetStyle(ControlStyles.ResizeRedraw,true);
			SetStyle(ControlStyles.DoubleBuffer,true);
			SetStyle(ControlStyles.UserPaint,true);

			_Min = 0;
			_Max = 100;
			_Value = 0;
			_MinHeightFraction = 0.25;
			// The "dark" color is the per-channel average of the foreground and background colors.
			// It is used for the steps above the current value. For example, black on white gives
			// (127,127,127).
			int red = (ForeColor.R + BackColor.R)/2;
			int grn = (ForeColor.G + BackColor.G)/2;
			int blu = (ForeColor.B + BackColor.B)/2;
			_DarkColor = Color.FromArgb(red,grn,blu);

			FGBrush = new SolidBrush(ForeColor);
			BGBrush = new SolidBrush(BackColor);
			DarkBrush = new SolidBrush(_DarkColor);
			// These pens use a negative width. Only BGPen is used, for the one-pixel separator
			// lines.
			FGPen = new Pen(FGBrush,-1f);
			BGPen = new Pen(BGBrush,-1f);
			DarkPen = new Pen(DarkBrush,-1f);

			_MouseIsDown = false;
		}

		private int _Min;
		/// <summary>
		/// The minimum value of the slider.
		/// </summary>
		[Browsable(true)]
		[Category("RampSlider")]
		[Description("Minimum value of the slider.")]
		public int Min {
			get {return _Min;}
			set {_Min = value;}
		}

		private int _Max;
		/// <summary>
		/// The maximum value of the slider.
		/// </summary>
		[Category("RampSlider")]
		[Browsable(true)]
		[Description("Maximum value of the slider.")]
		public int Max {
			get {return _Max;}
			set {_Max = value;}
		}

		private int _Value;
		/// <summary>
		/// Current slider value
		/// </summary>
		[Category("RampSlider")]
		[Browsable(true)]
		[Description("Current value of the slider.")]
		public int Value {
			get {return _Value;}
			// Setting Value does not clamp it to Min and Max, and does not raise ValueChanged.
			// Only mouse dragging does both.
			set {_Value = value; UpdateDisplay();}
		}

		private double _MinHeightFraction;
		/// <summary>
		/// Fraction of the height that the sparkline is shown at the Min
		/// </summary>
		[Browsable(true)]
		[Category("RampSlider")]
		[Description("Height of the slider display at the minimum position, as a fraction of the control's height.")]
		public double MinHeightFraction {
			get {return _MinHeightFraction;}
			set {_MinHeightFraction = value;}
		}

		/// <summary>
		/// Fires whenever the control value changes
		/// </summary>
		[Category("RampSlider")]
		[Browsable(true)]
		[Description("Fires when the control's value changes.")]
		public event EventHandler ValueChanged;

		//////////////////////////////
		// Private drawing caching
		private Color _DarkColor;
		private SolidBrush FGBrush;
		private SolidBrush BGBrush;
		private SolidBrush DarkBrush;
		private Pen FGPen;
		private Pen BGPen;
		private Pen DarkPen;
		private bool _MouseIsDown;
		private int _PreviousValue;

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
				FGBrush.Dispose();
				BGBrush.Dispose();
				DarkBrush.Dispose();
				FGPen.Dispose();
				BGPen.Dispose();
				DarkPen.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.ForeColorChanged += new System.EventHandler(this.RampSlider_ForeColorChanged);
			this.Resize += new System.EventHandler(this.RampSlider_Resize);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RampSlider_MouseUp);
			this.BackColorChanged += new System.EventHandler(this.RampSlider_BackColorChanged);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RampSlider_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RampSlider_MouseDown);
		}
		#endregion

		/// <summary>
		/// Draws the main sparkline of the control
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe) {
			// Steps rise from MinHeightFraction of the height at Min to the full height at Max.
			// For example, with Height 50 and fraction 0.25, max_height is 37, so the last step
			// starts at y = 0.
			int max_height = (int) (Height * (1.0 - _MinHeightFraction));
				
			pe.Graphics.FillRectangle(BGBrush,0,0,Width,Height);
				
			// How many samples?
			int samples = _Max - _Min + 1;
			// How wide is each sample?
			int width = Math.Max(1,(int) ((double) Width / samples));
			// There is one bar per whole number from Min to Max. Each bar's x position is computed
			// from the full width, so rounding errors do not add up across the bars. If Max is
			// below Min, samples is zero or negative and no bars are drawn.
			for (int i = 0; i < samples; i ++) {
				int x = (int) ((double) i * Width / samples);
				int y = max_height - (int) (max_height * ((double) (i+1) / samples));
				int h = Height - y;

				// If the sample is <= value, foreground brush
				// else the darker shade
				if (i + _Min <= _Value)
					pe.Graphics.FillRectangle(FGBrush,x,y,width,h);
				else
					pe.Graphics.FillRectangle(DarkBrush,x,y,width,h);
			}

			// Draw separator lines
			if (width >= 3)	{
				// For each sample, draw the background-colored line separating
				for (int i = 1; i < samples; i ++) {
					int x = (int) ((double) i * Width / samples);
					pe.Graphics.DrawLine(BGPen,x,0,x,Height);
				}
			}
		}

		/// <summary>
		/// Validates and updates the display.
		/// </summary>
		public void UpdateDisplay() {
			Invalidate();
			Update();
		}
			
		/// <summary>
		/// Handler for mouse down
		/// </summary>
		private void RampSlider_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			_MouseIsDown = true;
			// The value before the drag is saved so that MouseUp can restore it if the button is
			// released outside the control.
			_PreviousValue = _Value;
			// A plain click already counts as a drag to the point clicked, so the value jumps
			// there straight away.
			RampSlider_MouseMove(sender,e);
		}

		/// <summary>
		/// Handler for mouse move, which is a drag, for the ramp slider
		/// </summary>
		private void RampSlider_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (_MouseIsDown) {
				// Translate drag to value
				_Value = _Min + (int)(((double) e.X * (_Max - _Min + 1)) / this.Width);
				_Value = Math.Min(_Value,_Max);
				_Value = Math.Max(_Value,_Min);
				UpdateDisplay();
				// ValueChanged fires on every move while dragging, even when the value has not
				// changed.
				if (ValueChanged != null) ValueChanged(this,new EventArgs());
			}
		}

		/// <summary>
		/// Mouse up event handler
		/// </summary>
		private void RampSlider_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Cancel drag if it's out of bounds
			if (_MouseIsDown) {
				_MouseIsDown = false;
				// Releasing the button outside the client area restores the value held before the
				// drag and raises ValueChanged again.
				if (e.X < 0 || e.X > this.Width || e.Y < 0 || e.Y > this.Height) {
					CancelChange();
					UpdateDisplay();
				}
			}
		}

		/// <summary>
		/// Rolls back the change and calls ValueChanged handler
		/// </summary>
		private void CancelChange() {
			_Value = _PreviousValue;
			if (ValueChanged != null) ValueChanged(this,new EventArgs());
		}

		/// <summary>
		/// Resize redraw handler
		/// </summary>
		private void RampSlider_Resize(object sender, System.EventArgs e) {
			UpdateDisplay();
		}

		/// <summary>
		/// Redraw on ForeColor change
		/// </summary>
		private void RampSlider_ForeColorChanged(object sender, System.EventArgs e) {
			UpdateBrushes();
		}
		
		/// <summary>
		/// Redraws on BackColor change
		/// </summary>
		private void RampSlider_BackColorChanged(object sender, System.EventArgs e) {
			UpdateBrushes();
		}

		/// <summary>
		/// Recreates the brushes and pens from the current colors, then redraws
		/// </summary>
		private void UpdateBrushes() {
			if (FGBrush != null) FGBrush.Dispose();
			if (BGBrush != null) BGBrush.Dispose();
			if (DarkBrush != null) DarkBrush.Dispose();
			if (FGPen != null) FGPen.Dispose();
			if (BGPen != null) BGPen.Dispose();
			if (DarkPen != null) DarkPen.Dispose();
				
			int red = (ForeColor.R + BackColor.R)/2;
			int grn = (ForeColor.G + BackColor.G)/2;
			int blu = (ForeColor.B + BackColor.B)/2;
			_DarkColor = Color.FromArgb(red,grn,blu);
				
			FGBrush = new SolidBrush(ForeColor);
			BGBrush = new SolidBrush(BackColor);
			DarkBrush = new SolidBrush(_DarkColor);
			// The old objects are disposed before the replacements are made. The constructor
			// creates them too, so none of them is null on the first color change.
			FGPen = new Pen(FGBrush,-1f);
			BGPen = new Pen(BGBrush,-1f);
			DarkPen = new Pen(DarkBrush,-1f);

			UpdateDisplay();
		}
	}
}
