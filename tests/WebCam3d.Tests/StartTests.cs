/*
 * Checks the page right after start: every XAML-named field is set, both pickers list the cameras
 * by friendly name, and the enabled controls depend on whether one or two cameras exist.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using WebCam3d_2._0;
using Xunit;

namespace WebCam3d.Tests
{
    public class StartTests
    {
        [Fact]
        public void TwoCameras_BothPickersListThemByFriendlyName()
        {
            StartedPage started = new StartedPage(true, "Left Cam", "Right Cam");

            // Every x:Name of the XAML, each set by InitializeComponent
            FieldInfo[] named = typeof(MainPage).GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.IsAssembly).ToArray();
            // IsAssembly keeps only internal fields, and DeclaredOnly leaves out base-class
            // fields, so this counts exactly the sixteen fields MainPage itself declares.
            Assert.Equal(16, named.Length);
            Assert.All(named, field => Assert.NotNull(field.GetValue(started.Page)));
            foreach (string picker in new[] { "cbRedWebCamOptions", "cbBlueWebCamOptions" })
            {
                ComboBox comboBox = started.Find<ComboBox>(picker);
                // Items are VideoCaptureDevice objects, shown by their FriendlyName.
                Assert.Equal("FriendlyName", comboBox.DisplayMemberPath);
                Assert.Equal(new[] { "Left Cam", "Right Cam" }, comboBox.ItemsSource.Cast<VideoCaptureDevice>().Select(d => d.FriendlyName));
                Assert.True(comboBox.IsEnabled);
            }
            Assert.True(started.Find<Button>("btnSetSource").IsEnabled);
            // With two cameras, Capture and Reset stay off until sources are set, unlike the
            // one-camera start, where the pickers are locked and both are on at once.
            Assert.False(started.Find<Button>("btnCapture").IsEnabled);
            Assert.False(started.Find<Button>("btnReset").IsEnabled);
        }

        [Fact]
        public void OneCamera_LocksPickersAndSetSources_EnablesCaptureAndReset()
        {
            StartedPage started = new StartedPage(true, "Solo Cam");

            Assert.False(started.Find<ComboBox>("cbRedWebCamOptions").IsEnabled);
            Assert.False(started.Find<ComboBox>("cbBlueWebCamOptions").IsEnabled);
            Assert.False(started.Find<Button>("btnSetSource").IsEnabled);
            Assert.True(started.Find<Button>("btnCapture").IsEnabled);
            Assert.True(started.Find<Button>("btnReset").IsEnabled);
        }
    }
}
