/*
 * Checks that each of the three controls carries a ToolboxBitmap attribute whose image loads at
 * 16x16. The assembly attribute makes xUnit run the test classes one at a time.
 */
using System;
using System.Drawing;
using WelveVan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ToolboxTests
    {
        [Theory]
        [InlineData(typeof(DBAnim))]
        [InlineData(typeof(ImagePreviewPanel))]
        [InlineData(typeof(RampSlider))]
        public void EachControlFindsItsToolboxBitmap(Type control)
        {
            // The cast assumes the attribute is present; GetImage then loads the bitmap it names
            // for that type.
            var attribute = (ToolboxBitmapAttribute)Attribute.GetCustomAttribute(control, typeof(ToolboxBitmapAttribute));
            using (Image image = attribute.GetImage(control))
            {
                Assert.NotNull(image);
                Assert.Equal(new Size(16, 16), image.Size);
            }
        }
    }
}
