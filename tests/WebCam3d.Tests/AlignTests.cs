/*
 * Checks the alignment controls once each layer has a camera source: a slider moves only its own
 * rectangle on the canvas, a vertical slider moves it the opposite way, and the reset button
 * brings every slider and both rectangles back to zero.
 */
using System.Windows.Controls;
using System.Windows.Shapes;
using Xunit;

namespace WebCam3d.Tests
{
    public class AlignTests
    {
        /// <summary>
        /// Picks item 0 and item 1, two different cameras, because a camera that one started
        /// capture source holds makes another source's Start throw.
        /// </summary>
        private static StartedPage SourcesSet()
        {
            StartedPage started = new StartedPage(true, "Left Cam", "Right Cam");
            started.Select("cbRedWebCamOptions", 0);
            started.Select("cbBlueWebCamOptions", 1);
            started.Click("btnSetSource");
            return started;
        }

        [Fact]
        public void EachSliderMovesItsOwnLayer_VerticalNegated()
        {
            StartedPage started = SourcesSet();

            started.Slide("sldRedHorizontal", 10);
            started.Slide("sldBlueVertical", 20);

            Rectangle red = started.Find<Rectangle>("RedRectangle");
            Rectangle blue = started.Find<Rectangle>("BlueRectangle");
            // Sliding sldBlueVertical to 20 gives Top -20, so the vertical offset is negated while
            // the horizontal one is kept; each untouched axis stays 0.
            Assert.Equal(new object[] { 10.0, 0.0 }, new[] { red.GetValue(Canvas.LeftProperty), red.GetValue(Canvas.TopProperty) });
            Assert.Equal(new object[] { 0.0, -20.0 }, new[] { blue.GetValue(Canvas.LeftProperty), blue.GetValue(Canvas.TopProperty) });
        }

        [Fact]
        public void Reset_BringsEverySliderToZeroAndBothLayersToTheOrigin()
        {
            StartedPage started = SourcesSet();
            string[] sliders = { "sldRedHorizontal", "sldBlueHorizontal", "sldRedVertical", "sldBlueVertical" };
            foreach (string slider in sliders)
            {
                started.Slide(slider, 15);
            }

            started.Click("btnReset");

            Assert.All(sliders, slider => Assert.Equal(0, started.Find<Slider>(slider).Value));
            foreach (string layer in new[] { "RedRectangle", "BlueRectangle" })
            {
                Rectangle rectangle = started.Find<Rectangle>(layer);
                Assert.Equal(0.0, (double)rectangle.GetValue(Canvas.LeftProperty));
                Assert.Equal(0.0, (double)rectangle.GetValue(Canvas.TopProperty));
            }
        }
    }
}
