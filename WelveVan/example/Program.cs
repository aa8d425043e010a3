using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelveVan.Example {
	/// <summary>
	/// Puts the three WelveVan controls on one form: the slider picks a cell of the panel, and the
	/// DBAnim shows that cell's image.
	/// </summary>
	public class Program {
		/// <summary>
		/// Loads up to three image files, named on the command line, into the panel
		/// </summary>
		static void Main(string[] args) {
			ImagePreviewPanel panel = new ImagePreviewPanel();
			panel.Count = 3;
			panel.Location = new Point(12,12);
			for (int i = 0; i < args.Length && i < panel.Count; i ++) panel.AddFileAt(i,args[i]);

			RampSlider slider = new RampSlider();
			slider.Min = 0;
			slider.Max = panel.Count - 1;
			slider.Location = new Point(12,120);
			slider.Width = panel.Width;

			DBAnim anim = new DBAnim();
			anim.Location = new Point(12,182);

			slider.ValueChanged += delegate(object sender, EventArgs e) {
				panel.SelectedIndex = slider.Value;
				anim.Frame = (Bitmap) panel[slider.Value];
				anim.ShowFrame();
			};

			Form form = new Form();
			form.Text = "WelveVan";
			form.ClientSize = new Size(312,322);
			form.Controls.AddRange(new Control[]{panel,slider,anim});
			Application.Run(form);
		}
	}
}
