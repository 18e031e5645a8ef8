using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Collections.ObjectModel;

namespace WebCam3d_2._0
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Number of video devices found when the page loaded; 1 selects the single-camera path,
        /// which skips the source picker.
        /// </summary>
        private int _deviceCount;
        /// <summary>
        /// True once the Set Sources button has accepted a red and a blue choice; it switches that
        /// button between setting and changing sources.
        /// </summary>
        private bool _sourcesSet;
        /// <summary>
        /// True when the same device was picked for both colours, so only the red source is given a
        /// device and started.
        /// </summary>
        private bool _sourcesAreSame;
        /// <summary>
        /// Created either on load (one camera) or on Set Sources; the Capture button is only
        /// enabled after one of those, so it is non-null there.
        /// </summary>
        private CaptureSource _redSource;
        private CaptureSource _blueSource;
        private VideoBrush _redBrush;
        private VideoBrush _blueBrush;

        /// <summary>
        /// Handlers are attached after InitializeComponent because the named controls exist only
        /// once the XAML is loaded.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(MainPage_Loaded);

            // Add event handlers for UI elements
            btnCapture.Click +=new RoutedEventHandler(btnCapture_Click);
            btnReset.Click +=new RoutedEventHandler(btnReset_Click);
            btnSetSource.Click +=new RoutedEventHandler(btnSetSource_Click);
            sldRedHorizontal.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sldRedHorizontal_ValueChanged);
            sldBlueHorizontal.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sldBlueHorizontal_ValueChanged);
            sldRedVertical.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sldRedVertical_ValueChanged);
            sldBlueVertical.ValueChanged += new RoutedPropertyChangedEventHandler<double>(sldBlueVertical_ValueChanged);
        }

        /// <summary>
        /// Toggles capture: starts when neither source is running, otherwise stops both and clears
        /// the display. Any failure, such as a device already in use, is shown in a message box.
        /// </summary>
        private void btnCapture_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Check to see if the camera is running
                if (_redSource.State != CaptureState.Started && _blueSource.State != CaptureState.Started)
                {
                    // Stop the CaptureSources
                    // Calling stop for already stopped is ok
                    _redSource.Stop();
                    _blueSource.Stop();

                    // If they are not yet declared, declare
                    // the VideoBrushes
                    if (_redBrush == null)
                    {
                        // UniformToFill fills the 480x360 rectangle and crops the overflow, so
                        // both layers keep the same scale and only the sliders offset them.
                        _redBrush = new VideoBrush();
                        _redBrush.Stretch = Stretch.UniformToFill;
                    }
                    if (_blueBrush == null)
                    {
                        _blueBrush = new VideoBrush();
                        _blueBrush.Stretch = Stretch.UniformToFill;
                    }

                    // With one camera both rectangles show the same feed; _blueSource is left
                    // without a device and never started on this path.
                    if (_deviceCount == 1 || _sourcesAreSame)
                    {
                        // Set Red brush source to red source
                        _redBrush.SetSource(_redSource);

                        // Use the Red Source on the Red Rectangle
                        RedRectangle.Fill = _redBrush;

                        // Set Blue brush source to red souce
                        _blueBrush.SetSource(_redSource);

                        // Use the Red Source on the Blue Rectangle
                        BlueRectangle.Fill = _blueBrush;

                        // Change the color orientation between rectangles
                        sldRedHorizontal.Value = -5;

                        // Try to get permission if not already
                        if (CaptureDeviceConfiguration.AllowedDeviceAccess
                            || CaptureDeviceConfiguration.RequestDeviceAccess())
                        {
                            // Start runs only if the user grants access; a refusal leaves the
                            // sources stopped and the button reading "Capture".
                            _redSource.Start();
                        }
                    }
                    else
                    {
                        // Set Red brush source to red source
                        _redBrush.SetSource(_redSource);

                        // Use the Red Source on the Red Rectangle
                        RedRectangle.Fill = _redBrush;

                        // Set Blue brush source to blue souce
                        _blueBrush.SetSource(_blueSource);

                        // Use the Blue Source on the Blue Rectangle
                        BlueRectangle.Fill = _blueBrush;

                        // Try to get permission if not already
                        if (CaptureDeviceConfiguration.AllowedDeviceAccess
                            || CaptureDeviceConfiguration.RequestDeviceAccess())
                        {
                            // A device can be opened by only one CaptureSource, which is why the
                            // same-device case uses the red source alone.
                            _redSource.Start();
                            _blueSource.Start();
                        }
                    }

                    // The button reads "Stop" only when the sources were started; after a refusal
                    // the next click asks for access again.
                    if (_redSource.State == CaptureState.Started)
                    {
                        btnCapture.Content = "Stop";
                    }
                }
                else // Stop button was pressed
                {
                    // Stop the capture sources
                    _redSource.Stop();
                    _blueSource.Stop();

                    // Reset the rectangle fill
                    RedRectangle.Fill = null;
                    BlueRectangle.Fill = null;

                    // Reset the position of the rectangles back to origin
                    btnCapture.Content = "Capture";

                    // Animates all four sliders back to 0; their ValueChanged handlers then move
                    // the rectangles back to the origin.
                    ResetRectangles();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error using webcam", MessageBoxButton.OK);
            }
        }
		
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            ResetRectangles();
        }

        /// <summary>
        /// First press checks the two choices and locks them in; the next press stops capture and
        /// unlocks the choices for a new pick.
        /// </summary>
        private void btnSetSource_Click(object sender, RoutedEventArgs e)
        {
            if (!_sourcesSet) // Set Source button was pressed
            {
                try
                {
                    // Check to make sure Red Source is selected
                    if (cbRedWebCamOptions.SelectedItem == null)
                    {
                        // Thrown to reach the catch below, which shows the text to the user;
                        // _sourcesSet stays false.
                        throw new Exception("Please select a device for the Red Source.");
                    }
                    // Check to make sure Blue Source is selected
                    if (cbBlueWebCamOptions.SelectedItem == null)
                    {
                        throw new Exception("Please select a device for the Blue Source.");
                    }

                    // Declare the CaptureSources
                    if (_redSource == null)
                    {
                        // Sources are reused across changes, so a device is assigned to an
                        // existing, stopped source.
                        _redSource = new CaptureSource();
                    }
                    if (_blueSource == null)
                    {
                        _blueSource = new CaptureSource();
                    }

                    // Check whether both sources are the same device
                    if (cbRedWebCamOptions.SelectedItem == cbBlueWebCamOptions.SelectedItem)
                    {
                        _sourcesAreSame = true;
                        // Only red gets the device; giving the same device to the blue source too
                        // would mean two sources opening one camera.
                        _redSource.VideoCaptureDevice = cbRedWebCamOptions.SelectedItem as VideoCaptureDevice;
                    }
                    else
                    {
                        _sourcesAreSame = false;
                        _redSource.VideoCaptureDevice = cbRedWebCamOptions.SelectedItem as VideoCaptureDevice;
                        _blueSource.VideoCaptureDevice = cbBlueWebCamOptions.SelectedItem as VideoCaptureDevice;
                    }
                    

                    // Enable other buttons
                    btnCapture.IsEnabled = true;
                    btnReset.IsEnabled = true;

                    // Change the "Set Sources" button to "Change"
                    btnSetSource.Content = "Change";

                    // Disable the ComboBoxes
                    cbRedWebCamOptions.IsEnabled = false;
                    cbBlueWebCamOptions.IsEnabled = false;

                    _sourcesSet = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error setting sources", MessageBoxButton.OK);
                }
            }
            else // Change Source button was pressed
            {
                // Stop the capture sources
                if (_redSource != null)
                    _redSource.Stop();
                // Null checks are needed because Change can be pressed before any capture source
                // exists.
                if (_blueSource != null)
                    _blueSource.Stop();

                // Reset the rectangle fill
                RedRectangle.Fill = null;
                BlueRectangle.Fill = null;

                // Reset the capture button text
                btnCapture.Content = "Capture";

                // Disable other buttons
                btnCapture.IsEnabled = false;
                btnReset.IsEnabled = false;

                // Change the "Change" button to "Set Sources"
                btnSetSource.Content = "Set Sources";

                // Make sure the red ComboBox is enabled
                cbRedWebCamOptions.IsEnabled = true;

                // Make sure the blue ComboBox is enabled
                cbBlueWebCamOptions.IsEnabled = true;
                

                _sourcesSet = false;
            }
        }

        /// <summary>
        /// Reads the device list once; devices plugged in later are not seen until the page
        /// reloads.
        /// </summary>
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Get the Capture Device
            ReadOnlyCollection<VideoCaptureDevice> videoCaptureDevices = CaptureDeviceConfiguration.GetAvailableVideoCaptureDevices();
            _deviceCount = videoCaptureDevices.Count;

            // With one camera there is nothing to choose, so the picker is locked and that device
            // goes to the red source. With zero devices the else branch runs and binds an empty
            // list, leaving nothing to select.
            if (_deviceCount == 1)
            {
                // Enable other controls
                btnCapture.IsEnabled = true;
                btnReset.IsEnabled = true;

                // Disable other controls
                btnSetSource.IsEnabled = false;

                // Make sure the red and blue ComboBoxes stay disabled
                cbRedWebCamOptions.IsEnabled = false;
                cbBlueWebCamOptions.IsEnabled = false;

                // Make sure the RedSource is declared before assigning the device
                if (_redSource == null)
                {
                    _redSource = new CaptureSource();
                }

                // Set the RedSource VideoCaptureDevice
                _redSource.VideoCaptureDevice = videoCaptureDevices[0];

                // Created but given no device, so the Stop calls in btnCapture_Click do not hit a
                // null reference.
                if (_blueSource == null) // declare the BlueSource reference
                {
                    _blueSource = new CaptureSource();
                }
            }
            else
            {
                // Set the Data context to the list of devices
                // so that Silverlight can fill the ComboBox
                cbRedWebCamOptions.DataContext = videoCaptureDevices;
                // Both ComboBoxes bind ItemsSource to their DataContext, so each lists the same
                // device objects.
                cbBlueWebCamOptions.DataContext = videoCaptureDevices;
            }
        }

        private void sldRedHorizontal_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            RedRectangle.SetValue(Canvas.LeftProperty, sldRedHorizontal.Value);
        }

        private void sldBlueHorizontal_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            BlueRectangle.SetValue(Canvas.LeftProperty, sldBlueHorizontal.Value);
        }

        private void sldRedVertical_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Negated so that raising the vertical slider moves the picture up, since Canvas.Top
            // grows downward.
            RedRectangle.SetValue(Canvas.TopProperty, -sldRedVertical.Value);
        }

        private void sldBlueVertical_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            BlueRectangle.SetValue(Canvas.TopProperty, -sldBlueVertical.Value);
        }

        /// <summary>
        /// Each storyboard runs for 0.5 s; names must match x:Name entries in MainPage.xaml, or
        /// FindName returns null and Begin throws.
        /// </summary>
        private void ResetRectangles()
        {
            (this.FindName("ResetRedHorizontal") as Storyboard).Begin();
            (this.FindName("ResetBlueHorizontal") as Storyboard).Begin();
            (this.FindName("ResetRedVertical") as Storyboard).Begin();
            (this.FindName("ResetBlueVertical") as Storyboard).Begin();
        }
    }
}
