/*
 * Tests RampSlider's mouse dragging and its drawing. A subclass exposes the protected mouse
 * handlers so gestures can be fed in directly. Dragging maps x across the width to a value from
 * Min to Max. Releasing outside the control restores the value from before the press. Bars above
 * Value are drawn halfway between ForeColor and BackColor.
 */
using System.Drawing;
using System.Windows.Forms;
using WelveVan;
using Xunit;

namespace Tests
{
    public class RampSliderTests
    {
        class Slider : RampSlider
        {
            /// <summary>
            /// Sends a left-button event; any word other than "down" or "move" counts as a release.
            /// </summary>
            public void Mouse(string what, int x, int y)
            {
                var e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                if (what == "down") OnMouseDown(e);
                else if (what == "move") OnMouseMove(e);
                else OnMouseUp(e);
            }
        }

        [Fact]
        public void DragSetsValueAndReleaseOutsidePutsItBack()
        {
            using (var slider = new Slider { Size = new Size(100, 50), Max = 9, Value = 5 })
            {
                int changes = 0;
                slider.ValueChanged += (s, e) => changes++;

                slider.Mouse("down", 35, 10);
                // With width 100 and Max 9, pressing at x=35 selects 3 and x=75 selects 7.
                Assert.Equal(3, slider.Value);
                // Moves far past either edge clamp to Max 9 and Min 0.
                slider.Mouse("move", 500, 10);
                Assert.Equal(9, slider.Value);
                slider.Mouse("move", -20, 10);
                Assert.Equal(0, slider.Value);
                // The release at x=-20 lies outside the control, so Value goes back to 5, its
                // value before the press; the four counted changes are 3, 9, 0 and 5.
                slider.Mouse("up", -20, 10);
                Assert.Equal(5, slider.Value);
                Assert.Equal(4, changes);

                slider.Mouse("down", 75, 10);
                // A release inside the control keeps the dragged value.
                slider.Mouse("up", 75, 10);
                Assert.Equal(7, slider.Value);
            }
        }

        [Fact]
        public void BarsAboveValueTakeTheHalfwayColour()
        {
            using (var slider = new RampSlider { Size = new Size(100, 50), Max = 9, Value = 3, ForeColor = Color.Black, BackColor = Color.White })
            {
                using (var shown = DBAnimTests.Render(slider))
                {
                    Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(35, 48).ToArgb());
                    // The bar at x=45 is above Value 3, so it takes the per-channel midpoint:
                    // black and white give 127 each, and after the switch below, red and white
                    // give (255,127,127).
                    Assert.Equal(Color.FromArgb(127, 127, 127).ToArgb(), shown.GetPixel(45, 48).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), shown.GetPixel(15, 2).ToArgb());
                }
                // Changing ForeColor alters the halfway colour as well on the next paint.
                slider.ForeColor = Color.Red;
                using (var shown = DBAnimTests.Render(slider))
                {
                    Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(35, 48).ToArgb());
                    Assert.Equal(Color.FromArgb(255, 127, 127).ToArgb(), shown.GetPixel(45, 48).ToArgb());
                }
            }
        }
    }
}
