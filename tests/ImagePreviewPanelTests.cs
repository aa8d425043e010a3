/*
 * Exercises ImagePreviewPanel's cells. Images loaded from files or assigned as bitmaps are scaled
 * to fit a cell while keeping their aspect ratio. The selected cell and the border are painted in
 * their own colours, bad indexes throw, and lowering Count clears both the selection and the
 * images. WriteImage supplies solid-colour PNG files for the loading calls.
 */
using System;
using System.Drawing;
using System.IO;
using WelveVan;
using Xunit;

namespace Tests
{
    public class ImagePreviewPanelTests
    {
        static string WriteImage(int width, int height, Color color)
        {
            // A GUID name in the temp folder keeps each test's image apart; the files are left in
            // place afterwards.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (var bitmap = new Bitmap(width, height))
            {
                // The Graphics is disposed before Save, so the fill is finished before the file is
                // written.
                using (var g = Graphics.FromImage(bitmap)) g.Clear(color);
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        [Fact]
        public void FilesLandInTheirCellsAsFittedThumbnails()
        {
            using (var panel = new ImagePreviewPanel { BackColor = Color.White })
            {
                panel.AddFileAt(0, WriteImage(40, 20, Color.Red));
                panel.AddFileLeft(WriteImage(20, 40, Color.Lime));
                // After these three calls, cell 0 still holds the red image, cell 1 stays empty
                // and the blue image lands in cell 2.
                panel.AddFileRight(WriteImage(10, 10, Color.Blue));

                // Cells of 96x96 less a margin of 10 leave 76x76 for each thumbnail.
                Assert.Equal(new Size(76, 38), panel[0].Size);
                Assert.Null(panel[1]);
                // The 10x10 image is enlarged to 76x76, so small images grow to fit as well as
                // large ones shrinking; the 40x20 image keeps its 2:1 ratio as 76x38.
                Assert.Equal(new Size(76, 76), panel[2].Size);
                using (var shown = DBAnimTests.Render(panel))
                {
                    // Cell 0 covers x 0–95. The 76x38 thumbnail centred in it spans y 29–66, so
                    // (48,48) is red and (48,20) is background. (240,20) lies inside cell 2's
                    // 76x76 thumbnail, which spans y 10–85.
                    Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(48, 48).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), shown.GetPixel(48, 20).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(240, 20).ToArgb());
                }

                // Bitmaps set through the indexer are fitted the same way: 20x40 becomes 38x76.
                panel[1] = new Bitmap(20, 40);
                Assert.Equal(new Size(38, 76), panel[1].Size);

                // With three cells, indexes 3 and -1 are out of range for both file loading and
                // the indexer.
                Assert.Throws<ArgumentOutOfRangeException>(() => panel.AddFileAt(3, "unused"));
                Assert.Throws<ArgumentOutOfRangeException>(() => panel[-1] = new Bitmap(1, 1));
            }
        }

        [Fact]
        public void SelectionIsHighlightedAndCountClearsIt()
        {
            using (var panel = new ImagePreviewPanel { BackColor = Color.White, ForeColor = Color.Black, HighlightColor = Color.Blue, Border = true })
            {
                panel.AddFileAt(0, WriteImage(10, 10, Color.Red));
                panel.SelectedIndex = 1;
                using (var shown = DBAnimTests.Render(panel))
                {
                    // Selecting cell 1 fills x 96–191 with HighlightColor. The empty, unselected
                    // cell 2 stays BackColor, and Border paints ForeColor at x=0.
                    Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(144, 48).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), shown.GetPixel(240, 48).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(0, 48).ToArgb());
                }
                Assert.Throws<ArgumentOutOfRangeException>(() => panel.SelectedIndex = 3);

                // Lowering Count to 2 resets SelectedIndex to -1 and empties cell 0, even though
                // cell 0 is still within the new range.
                panel.Count = 2;
                Assert.Equal(-1, panel.SelectedIndex);
                Assert.Null(panel[0]);
            }
        }
    }
}
