/*
 * Drives the page's source pickers and Set Sources, Capture and Change buttons, then checks which
 * capture source each layer shows, its state, and the button labels and enabled flags.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Xunit;

namespace WebCam3d.Tests
{
    public class SourcesTests
    {
        /// <summary>
        /// Index 0 is the first camera passed in, index 1 the second, so (0, 1) maps Left Cam to
        /// red and Right Cam to blue.
        /// </summary>
        private static StartedPage SourcesSet(int red, int blue)
        {
            StartedPage started = new StartedPage(true, "Left Cam", "Right Cam");
            started.Select("cbRedWebCamOptions", red);
            started.Select("cbBlueWebCamOptions", blue);
            started.Click("btnSetSource");
            return started;
        }

        /// <summary>
        /// The capture source that a layer shows, or null when it shows none.
        /// </summary>
        private static CaptureSource Layer(StartedPage started, string rectangle)
        {
            // Also null when the fill is missing or is a brush other than a VideoBrush.
            return (started.Find<Rectangle>(rectangle).Fill as VideoBrush)?.Source;
        }

        [Fact]
        public void SetSources_WithAPickMissing_ShowsItsMessageAndSetsNothing()
        {
            StartedPage started = new StartedPage(true, "Left Cam", "Right Cam");

            // The first click has no pick at all and the second has only red, so across the two
            // clicks both the red-missing and blue-missing cases occur.
            started.Click("btnSetSource");
            started.Select("cbRedWebCamOptions", 0);
            started.Click("btnSetSource");

            Assert.Contains("[Error setting sources] Please select a device for the Red Source.", started.Output.ToString());
            Assert.Contains("[Error setting sources] Please select a device for the Blue Source.", started.Output.ToString());
            // A failed set leaves the page as started: the label never turns to Change and Capture
            // stays disabled.
            Assert.Equal("Set Sources", started.Find<Button>("btnSetSource").Content);
            Assert.False(started.Find<Button>("btnCapture").IsEnabled);
        }

        [Fact]
        public void TwoCameras_SetCaptureStopAndChange()
        {
            StartedPage started = SourcesSet(0, 1);
            Assert.Equal("Change", started.Find<Button>("btnSetSource").Content);
            Assert.False(started.Find<ComboBox>("cbBlueWebCamOptions").IsEnabled);

            started.Click("btnCapture");
            CaptureSource red = Layer(started, "RedRectangle");
            CaptureSource blue = Layer(started, "BlueRectangle");
            Assert.Equal(new[] { "Left Cam", "Right Cam" }, new[] { red.VideoCaptureDevice.FriendlyName, blue.VideoCaptureDevice.FriendlyName });
            Assert.Equal(new[] { CaptureState.Started, CaptureState.Started }, new[] { red.State, blue.State });
            Assert.Equal("Stop", started.Find<Button>("btnCapture").Content);

            // The slider is moved before stopping, so the later check shows that stopping puts it
            // back to 0.
            started.Slide("sldBlueHorizontal", 7);
            started.Click("btnCapture");
            Assert.Equal(new[] { CaptureState.Stopped, CaptureState.Stopped }, new[] { red.State, blue.State });
            Assert.Null(Layer(started, "BlueRectangle"));
            Assert.Equal("Capture", started.Find<Button>("btnCapture").Content);
            Assert.Equal(0, started.Find<Slider>("sldBlueHorizontal").Value);

            // Access, once allowed, is not asked again
            started.Click("btnCapture");
            // Three Capture clicks (start, stop, start) asked for access only once, since the
            // first grant is remembered.
            Assert.Equal(1, started.AccessAsked);
            // Clicking Change while capture runs stops the red source and unlocks the pickers,
            // returning the page to its pre-set state.
            started.Click("btnSetSource");
            Assert.Equal(CaptureState.Stopped, red.State);
            Assert.Null(Layer(started, "RedRectangle"));
            Assert.True(started.Find<ComboBox>("cbRedWebCamOptions").IsEnabled);
            Assert.False(started.Find<Button>("btnReset").IsEnabled);
            Assert.Equal("Capture", started.Find<Button>("btnCapture").Content);
            Assert.Equal("Set Sources", started.Find<Button>("btnSetSource").Content);
        }

        [Fact]
        public void OneCameraOrTheSamePickTwice_FeedsBothLayersFromTheRedSource()
        {
            StartedPage one = new StartedPage(true, "Solo Cam");
            // Both pickers pick index 1, so both point at Right Cam.
            StartedPage same = SourcesSet(1, 1);
            foreach (StartedPage started in new[] { one, same })
            {
                started.Click("btnCapture");

                CaptureSource red = Layer(started, "RedRectangle");
                // Both layers share one CaptureSource instance, not two sources on one device.
                Assert.Same(red, Layer(started, "BlueRectangle"));
                Assert.Equal(CaptureState.Started, red.State);
                Assert.Equal(-5.0, started.Find<Rectangle>("RedRectangle").GetValue(Canvas.LeftProperty));
            }
            Assert.Equal("Solo Cam", Layer(one, "RedRectangle").VideoCaptureDevice.FriendlyName);
            Assert.Equal("Right Cam", Layer(same, "RedRectangle").VideoCaptureDevice.FriendlyName);
        }

        [Fact]
        public void AccessRefused_NothingRuns_AndTheButtonStillReadsCapture()
        {
            // The access callback returns false here.
            StartedPage started = new StartedPage(false, "Solo Cam");

            started.Click("btnCapture");
            started.Click("btnCapture");

            // A refusal is not remembered, so each click asks again.
            Assert.Equal(2, started.AccessAsked);
            // The red layer still holds a source, but it never leaves Stopped.
            Assert.Equal(CaptureState.Stopped, Layer(started, "RedRectangle").State);
            Assert.Equal("Capture", started.Find<Button>("btnCapture").Content);
        }

        [Fact]
        public void CameraInUse_ShowsTheWebcamError()
        {
            StartedPage started = SourcesSet(0, 1);
            // The test gets access itself and starts its own source on Right Cam, the device the
            // page later uses for blue, so the page's own start on that camera meets it already in
            // use.
            CaptureDeviceConfiguration.RequestDeviceAccess();
            CaptureSource elsewhere = new CaptureSource();
            elsewhere.VideoCaptureDevice = CaptureDeviceConfiguration.GetAvailableVideoCaptureDevices()[1];
            elsewhere.Start();

            started.Click("btnCapture");

            // The message names the busy camera by its friendly name.
            Assert.Contains("[Error using webcam] The camera Right Cam is in use.", started.Output.ToString());
        }
    }
}
