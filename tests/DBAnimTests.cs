/*
 * Checks how DBAnim paints. A frame that has been set is stretched to fill the control; with no
 * frame, Style chooses between a diagonal cross in ForeColor and a plain BackColor fill. Render is
 * shared by the other test classes for reading painted pixels.
 */
using System.Drawing;
using WelveVan;
using Xunit;

namespace Tests
{
    public class DBAnimTests
    {
        /// <summary>
        /// Paints the control into a bitmap of its own size with DrawToBitmap, so pixels can be
        /// read without a visible window; the caller disposes the result.
        /// </summary>
        internal static Bitmap Render(System.Windows.Forms.Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        [Fact]
        public void FrameIsStretchedToTheControl()
        {
            using (var frame = new Bitmap(2, 1))
            using (var anim = new DBAnim { Size = new Size(80, 20) })
            {
                // A 2x1 frame stretched to 80x20 gives each source pixel about 40 columns, so x=5
                // falls in the red half and x=75 in the blue half.
                frame.SetPixel(0, 0, Color.Red);
                frame.SetPixel(1, 0, Color.Blue);
                anim.Frame = frame;
                anim.ShowFrame();
                using (var shown = Render(anim))
                {
                    Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(5, 10).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(75, 10).ToArgb());
                }
            }
        }

        [Fact]
        public void WithoutFrameCrossOrEmptyIsPainted()
        {
            using (var anim = new DBAnim { Size = new Size(64, 64), ForeColor = Color.Red, BackColor = Color.White })
            {
                // Cross is the default Style.
                Assert.Equal(DBAnimUnsetStyle.Cross, anim.Style);
                using (var cross = Render(anim))
                {
                    // The centre and (2,2) lie on the cross's diagonals, while (32,4) lies off
                    // both, so only the first two take ForeColor.
                    Assert.Equal(Color.Red.ToArgb(), cross.GetPixel(32, 32).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), cross.GetPixel(2, 2).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), cross.GetPixel(32, 4).ToArgb());
                }
                // Empty fills with BackColor only, so the same diagonal points turn white.
                anim.Style = DBAnimUnsetStyle.Empty;
                using (var empty = Render(anim))
                {
                    Assert.Equal(Color.White.ToArgb(), empty.GetPixel(32, 32).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), empty.GetPixel(2, 2).ToArgb());
                }
            }
        }
    }
}
