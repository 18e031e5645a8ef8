// What Silverlight's build generates from App.xaml.
using System;
using System.Windows;

namespace WebCam3d_2._0
{
    public partial class App : Application
    {
        private bool _contentLoaded;

        /// <summary>
        /// Loads App.xaml onto this application, once.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/WebCam3d_2.0;component/App.xaml", UriKind.Relative));
        }
    }
}
