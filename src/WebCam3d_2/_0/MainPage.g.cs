// What Silverlight's build generates from MainPage.xaml.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace WebCam3d_2._0
{
    public partial class MainPage : UserControl
    {
        internal Storyboard ResetRedHorizontal;
        internal Storyboard ResetBlueHorizontal;
        internal Storyboard ResetRedVertical;
        internal Storyboard ResetBlueVertical;
        internal Grid LayoutRoot;
        internal ComboBox cbRedWebCamOptions;
        internal ComboBox cbBlueWebCamOptions;
        internal Button btnSetSource;
        internal Slider sldRedVertical;
        internal Rectangle RedRectangle;
        internal Rectangle BlueRectangle;
        internal Slider sldBlueVertical;
        internal Slider sldRedHorizontal;
        internal Slider sldBlueHorizontal;
        internal Button btnCapture;
        internal Button btnReset;
        private bool _contentLoaded;

        /// <summary>
        /// Loads MainPage.xaml onto this page, once, and sets each named field.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/WebCam3d_2.0;component/MainPage.xaml", UriKind.Relative));
            ResetRedHorizontal = (Storyboard)FindName("ResetRedHorizontal");
            ResetBlueHorizontal = (Storyboard)FindName("ResetBlueHorizontal");
            ResetRedVertical = (Storyboard)FindName("ResetRedVertical");
            ResetBlueVertical = (Storyboard)FindName("ResetBlueVertical");
            LayoutRoot = (Grid)FindName("LayoutRoot");
            cbRedWebCamOptions = (ComboBox)FindName("cbRedWebCamOptions");
            cbBlueWebCamOptions = (ComboBox)FindName("cbBlueWebCamOptions");
            btnSetSource = (Button)FindName("btnSetSource");
            sldRedVertical = (Slider)FindName("sldRedVertical");
            RedRectangle = (Rectangle)FindName("RedRectangle");
            BlueRectangle = (Rectangle)FindName("BlueRectangle");
            sldBlueVertical = (Slider)FindName("sldBlueVertical");
            sldRedHorizontal = (Slider)FindName("sldRedHorizontal");
            sldBlueHorizontal = (Slider)FindName("sldBlueHorizontal");
            btnCapture = (Button)FindName("btnCapture");
            btnReset = (Button)FindName("btnReset");
        }
    }
}
