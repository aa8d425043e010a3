/*
 * Drives Form1 through its message loop to test the Go/Stop animation. Each button click toggles
 * the text between Go and Stop. The dot drawn into DBAnim's frame moves right, wraps back to the
 * left, holds still while stopped and resumes from where it stopped. DotX finds the dot by
 * scanning the frame, and Pump lets timer ticks run for a fixed time or until a condition holds.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DBAnimTester;
using WelveVan;
using Xunit;

namespace Tests
{
    public class FormTests
    {
        // Leftmost column of the dot, drawn in ForeColor on the frame's middle row band; -1 if none.
        static int DotX(DBAnim anim)
        {
            // Reads one row, five pixels below the middle, and compares exact ARGB values, so only
            // pixels in exactly ForeColor count as the dot.
            int y = anim.Frame.Height / 2 + 5;
            for (int x = 0; x < anim.Frame.Width; x++)
                if (anim.Frame.GetPixel(x, y).ToArgb() == anim.ForeColor.ToArgb()) return x;
            return -1;
        }

        // Runs the form's message loop until done() holds or the time is up; returns done().
        static bool Pump(int milliseconds, Func<bool> done = null)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                // AnimTimer is a Windows Forms timer, so its ticks only run while messages are
                // pumped; without DoEvents the dot would never move during the wait.
                Application.DoEvents();
                if (done != null && done()) return true;
            }
            // done is checked once more after the deadline, so a condition met on the last pump
            // still counts; with no done this returns false.
            return done != null && done();
        }

        [Fact]
        public void StartsWithBlankFrameAndGoButton()
        {
            using (var form = new Form1())
            {
                form.Show();
                var anim = form.Controls.OfType<DBAnim>().Single();
                Assert.Equal("Go", form.Controls.OfType<Button>().Single().Text);
                // The frame starts at the control's size with no dot on it.
                Assert.Equal(anim.Size, anim.Frame.Size);
                Assert.Equal(-1, DotX(anim));
            }
        }

        [Fact]
        public void GoMovesTheDotAndStopHoldsIt()
        {
            using (var form = new Form1())
            {
                form.Show();
                var anim = form.Controls.OfType<DBAnim>().Single();
                var button = form.Controls.OfType<Button>().Single();

                button.PerformClick();
                Assert.Equal("Stop", button.Text);
                // At the 20 ms timer interval, 300 ms allows roughly fifteen ticks, enough for the
                // dot to leave x=0.
                Pump(300);
                int first = DotX(anim);
                Assert.True(first > 0);
                Pump(300);
                int later = DotX(anim);
                Assert.True(later > first);
                // The dot wraps at the right edge and comes back in from the left.
                Assert.True(Pump(10000, () => DotX(anim) >= 0 && DotX(anim) < later));

                button.PerformClick();
                Assert.Equal("Go", button.Text);
                // Once stopped, no tick may move the dot, so it must read the same 300 ms later.
                int stopped = DotX(anim);
                Pump(300);
                Assert.Equal(stopped, DotX(anim));

                button.PerformClick();
                Pump(100);
                // Go resumes from the stopped position instead of restarting at the left edge.
                Assert.True(DotX(anim) > stopped);
            }
        }
    }
}
