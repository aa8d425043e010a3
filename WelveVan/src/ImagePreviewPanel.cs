using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelveVan {
	/// <summary>
	/// Displays a sequence of images, one selected
	/// </summary>
	[ToolboxBitmap(typeof(ImagePreviewPanel), "ImagePreviewPanel.bmp")]
	public class ImagePreviewPanel : System.Windows.Forms.Control {
		/// <summary>
		/// This required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Default constructor for the ImagePreviewPanel.
		/// </summary>
		public ImagePreviewPanel() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			_Count=3;
			// Count and the item array must stay the same length, because the indexer and OnPaint
			// index _Items up to _Count. Every assignment to _Count here and in the Count setter
			// replaces the array.
			_Items = new System.Drawing.Bitmap[_Count];

			_Highlight = true;
			_Border = false;
			_HighlightColor = ForeColor;
			_Margin = 10;
			// A value of -1 means nothing is selected. OnPaint then never matches any cell index,
			// so no highlight is drawn.
			_Selected = -1;

			Name = "ImagePreviewPanel";
			Size = new Size(288,96);
			SetStyle(ControlStyles.DoubleBuffer,true);
			SetStyle(ControlStyles.UserPaint,true);
			// The tiles must exist before the first paint, because OnPaint draws them
			// unconditionally whenever Count is above zero.
			CreateTiles();

		}

		private System.Drawing.Color _HighlightColor;
		/// <summary>
		/// Color of the highlight gradient drawn around the selected image.
		/// </summary>
		[Browsable(true)]
		[Category("ImagePreviewControl")]
		[Description("Color of the highlight gradient drawn around the selected image.")]
		public System.Drawing.Color HighlightColor {
			get {return _HighlightColor;}
			// The tiles are rebuilt so that the gradient uses the new color, but nothing is
			// invalidated here. The change shows on the next paint.
			set {_HighlightColor = value; CreateTiles();}
		}

		private int _Count;
		/// <summary>
		/// Gets and sets the images displayed in the control.
		/// </summary>
		[Category("ImagePreviewControl")]
		[Description("Get and set Images into the control")]
		[Browsable(true)]
		public System.Drawing.Image this[int i] {
			get {return _Items[i];}
			set {
				if (i < 0 || i >= _Count) throw new ArgumentOutOfRangeException("i",i,String.Format("Index {0} is out of range",i.ToString()));
				// A null value is ignored, and the old thumbnail stays in place. Otherwise the old
				// one is disposed, unless another cell still holds it. Thumbnails are
				// sized to the current Width, Height, Count and Margin, so changing any of these
				// later leaves the stored thumbnails at their old size.
				if (value != null) {
					System.Drawing.Bitmap old = _Items[i];
					_Items[i] = GetThumbnailFromImage(value);
					DisposeUnlessHeld(old);
				}
			}
		}

		/// <summary>
		/// The count of images.  If this value changes, you must re-set all of the images.
		/// </summary>
		[Description("Number of images to display.  If this value changes, you must re-set all the items in the control.")]
		[Browsable(true)]
		[Category("ImagePreviewControl")]
		public int Count {
			get {return _Count;}
			set {
				// Returning early when the count is unchanged keeps the existing thumbnails. Any
				// real change disposes them all and clears the selection.
				if (value == _Count) return;
				// If we're currently deleting images, get rid of them
				for (int i = 0; i < _Count; i ++) if (_Items[i] != null) _Items[i].Dispose();

				_Count = value;
				// A Count of zero gives an empty array, and a negative Count throws here. OnPaint
				// and CreateTiles both treat zero as the "nothing to show" case.
				_Items = new System.Drawing.Bitmap[_Count];
				for (int i = 0; i < _Count; i ++) _Items[i] = null;
				_Selected = -1;
				CreateTiles();
			}
		}

		//////////////////////////////
		// Accessors:
		
		private int _Selected;
		/// <summary>
		/// Selected item index of the control
		/// </summary>
		[Browsable(true)]
		[Description("Which item, if any, is currently selected.")]
		[Category("ImagePreviewControl")]
		public int SelectedIndex {
			get {return _Selected;}
			set {
				if (_Selected == value) return;
				// The check is made against the array length, which equals _Count. The -1 "no
				// selection" state can never be set back through this setter.
				if (value < 0 || value >= _Items.Length) throw new ArgumentOutOfRangeException("value",value,String.Format("Index {0} is out of range",value.ToString()));
				_Selected = value;
				this.Invalidate();
				this.Update();
			}
		}

		private int _Margin;
		/// <summary>
		/// Margin between the images and the edges of the control
		/// </summary>
		[Browsable(true)]
		[Category("ImagePreviewControl")]
		[Description("Number of pixels of blank space between images and the edges of their cells within the control")]
		public int Margin {
			get {return _Margin;}
			// Changing the margin does not re-create the thumbnails or repaint the control. Only
			// images assigned afterwards are sized with the new margin.
			set {_Margin = value;}
		}

		private bool _Highlight;
		/// <summary>
		/// Whether to highlight selected items with a gradient under the image
		/// </summary>
		[Browsable(true)]
		[Category("ImagePreviewControl")]
		[Description("Whether to highlight the selected item")]
		public bool HighlightSelected {
			get {return _Highlight;}
			set {_Highlight = value;}
		}

		private bool _Border;
		/// <summary>
		/// Whether to draw a border around the control
		/// </summary>
		[Description("Whether to draw border around the control")]
		[Browsable(true)]
		[Category("ImagePreviewControl")]
		public bool Border {
			get {return _Border;}
			set {_Border = value;}
		}

		//////////////////////////////
		// Private sprite drawing cache
		private System.Drawing.Bitmap BackgroundTile;
		private System.Drawing.Bitmap HighlightTile;

		//////////////////////////////
		// Private storage for stuff
		private System.Drawing.Bitmap[] _Items;

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}

				// The guard allows for a zero-item array. Tiles may still be null if CreateTiles
				// always returned early.
				if (_Count > 0) {
					for (int i = 0; i < _Count; i ++) if (_Items[i] != null) _Items[i].Dispose();
				}
				if (BackgroundTile != null) BackgroundTile.Dispose();
				if (HighlightTile != null) HighlightTile.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.Resize += new System.EventHandler(this.ImagePreviewPanel_Resize);
			this.BackColorChanged += new System.EventHandler(this.ImagePreviewPanel_BackColorChanged);
		}
		#endregion


		/// <summary>
		/// Ensures that several tiles used by the control are drawn appropriately
		/// </summary>
		private void CreateTiles() {
			// On a zero-sized control, or with no items, the old tiles are kept rather than
			// rebuilt. This avoids creating a zero-width bitmap and dividing by zero.
			if (Width == 0 || Height == 0 || _Count == 0) return;
			if (BackgroundTile != null) BackgroundTile.Dispose();
			if (HighlightTile != null) HighlightTile.Dispose();

			// Each cell is an equal integer share of the width, and the remainder on the right
			// stays unpainted. For example, 288 / 3 gives 96 pixels per cell.
			int width = Width / _Count;
			int height = Height;

			BackgroundTile = new Bitmap(width, height);
			HighlightTile = new Bitmap(width,height);

			using(Graphics g = Graphics.FromImage(BackgroundTile)) {
				using(SolidBrush sb = new SolidBrush(BackColor)) {
					// The fill stops one pixel short of the right and bottom edges, so a
					// transparent one-pixel strip remains on those sides of each tile.
					g.FillRectangle(sb,0,0,width-1,height-1);
				}
			}

			using(Graphics g = Graphics.FromImage(HighlightTile)) {
				Point[] pts = {new Point(0,0), new Point(width-1,0), new Point(width-1,height-1), new Point(0,height-1)};
				using(PathGradientBrush pgb = new PathGradientBrush(pts)) {
					ColorBlend cb = new ColorBlend(4);
					cb.Colors = new Color[]{
											   BackColor,
											   HighlightColor,
											   HighlightColor,
											   HighlightColor};
					// Along the path gradient, position 0 is the outline and position 1 is the
					// centre. The background color at the edge blends into HighlightColor by one
					// third of the way in, and the colour is solid from there.
					cb.Positions = new float[]{0.0f,0.33f,0.66f,1.0f};
					pgb.InterpolationColors = cb;
					using(GraphicsPath gp = new GraphicsPath(pts,new byte[]{0,1,1,1})) {
						g.FillPath(pgb,gp);
					}
				}
			}
		}

		/// <summary>
		///  Loads an image and creates the thumbnail from it
		/// </summary>
		public void AddFileAt(int index, string filename) {
			if (index < 0 || index >= _Count) throw new ArgumentOutOfRangeException("index",index,String.Format("Index {0} is out of range",index.ToString()));
			if (filename != null) {
				// The old thumbnail is disposed, unless another cell still holds it
				System.Drawing.Bitmap old = _Items[index];
				_Items[index] = GetThumbnailFromFilename(filename);
				DisposeUnlessHeld(old);
			}
		}

		/// <summary>
		/// Shifts existing images to the right; assigns image at 0
		/// </summary>
		public void AddFileLeft(string filename) {
			// The last item is disposed, unless another cell still holds it. If the filename is
			// null, slot 0 keeps pointing to the same bitmap as slot 1.
			System.Drawing.Bitmap dropped = _Items.Length > 0 ? _Items[_Items.Length-1] : null;
			for (int i = _Items.Length-1; i > 0;i--) {
				_Items[i] = _Items[i-1];
			}
			DisposeUnlessHeld(dropped);
			AddFileAt(0,filename);
		}

		/// <summary>
		/// Shifts existing images to the left; assigns image at Count-1
		/// </summary>
		public void AddFileRight(string filename) {
			// The first item is disposed, unless another cell still holds it. If the filename is
			// null, the last two slots share one bitmap.
			System.Drawing.Bitmap dropped = _Items.Length > 0 ? _Items[0] : null;
			for (int i = 0; i < _Items.Length-1;i++) {
				_Items[i] = _Items[i+1];
			}
			DisposeUnlessHeld(dropped);
			AddFileAt(_Items.Length-1,filename);
		}


		/// <summary>
		/// Disposes a thumbnail that has left its cell, unless another cell still holds it
		/// </summary>
		private void DisposeUnlessHeld(System.Drawing.Bitmap bitmap) {
			if (bitmap != null && Array.IndexOf(_Items,bitmap) < 0) bitmap.Dispose();
		}

		/// <summary>
		/// Fetches the thumbnails from a file
		/// </summary>
		private System.Drawing.Bitmap GetThumbnailFromFilename(string filename) {
			using(System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(filename)) {
				if (bmp != null) return GetThumbnailFromImage(bmp);
				else return null;
			}
		}
		
		/// <summary>
		/// Resizes the image down to the size needed for the thumbnail
		/// </summary>
		private System.Drawing.Bitmap GetThumbnailFromImage(System.Drawing.Image image) {
			if (image == null) return null;

			// This is the space left inside one cell after the margin on both sides. For example,
			// with Width 288, Count 3 and Margin 10, it is 96 - 20 = 76 by 96 - 20 = 76. Scale
			// uses the tighter axis, so the aspect ratio is kept.
			int width = Width / _Count - 2 * _Margin;
			int height = Height - 2 * _Margin;
			double scale = Math.Min((double) width / image.Width, (double) height / image.Height);
			
			int thumbnailWidth = (int) (image.Width * scale);
			int thumbnailHeight = (int) (image.Height * scale);
			// A tiny source image, or a margin that eats the whole cell, can produce a zero or
			// negative size, and the Bitmap constructor throws on that.
			System.Drawing.Bitmap thumbnail = new System.Drawing.Bitmap(thumbnailWidth,thumbnailHeight);

			using(Graphics g = Graphics.FromImage(thumbnail)) {
				g.DrawImage(image,
							new Rectangle(0,0,thumbnailWidth,thumbnailHeight),
							0,0,
							image.Width, image.Height,
							GraphicsUnit.Pixel);
			}

			return thumbnail;
		}


		/// <summary>
		/// Displays the images, the gradient highlight, and the border
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe) {
			if (_Count == 0) {
				using(SolidBrush sb = new SolidBrush(this.BackColor)) {
					pe.Graphics.FillRectangle(sb,0,0,Width,Height);
				}
			}
			else {
				int width = Width / _Count;
				for (int i = 0; i < _Count; i ++) {
					int baseWidth = i * width;
					int baseHeight = 0;

					if (_Highlight && _Selected == i)
						pe.Graphics.DrawImageUnscaled(HighlightTile,baseWidth,baseHeight,HighlightTile.Width,HighlightTile.Height);
					else 
						pe.Graphics.DrawImageUnscaled(BackgroundTile,baseWidth,baseHeight,BackgroundTile.Width,BackgroundTile.Height);

					// If we have a valid image at i, draw it
					if (_Items[i] != null) {

						// The thumbnail is centred in the area inside the margin. The shift is
						// clamped at zero, so an image larger than the cell is drawn from the
						// margin corner instead of being pushed left or up.
						int w_shift = System.Math.Max(0,(width - 2*Margin - _Items[i].Width) / 2);
						int h_shift = System.Math.Max(0,(Height - 2*Margin - _Items[i].Height) / 2);
						pe.Graphics.DrawImageUnscaled(_Items[i],baseWidth+_Margin+w_shift,baseHeight+_Margin+h_shift,_Items[i].Width,_Items[i].Height);
					}
				}

				if (this._Border) {
					using(Pen p = new Pen(ForeColor)) {
						pe.Graphics.DrawRectangle(p,0,0,Width-1,Height-1);
					}
				}
			}
		}

		/// <summary>
		/// Event handler for window resize, signalling redraw
		/// </summary>
		private void ImagePreviewPanel_Resize(object sender, System.EventArgs e) {
			// Tiles depend on the cell size, so they are rebuilt before the repaint. The
			// thumbnails themselves keep their old size.
			CreateTiles();
			Invalidate();
			Update();
		}

		/// <summary>
		/// Event handler for BackColor change - forces a recreate of the tiles
		/// </summary>
		private void ImagePreviewPanel_BackColorChanged(object sender, System.EventArgs e) {
			CreateTiles();
		}
	}
}
