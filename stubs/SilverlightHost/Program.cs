// Stand-in for the browser's Silverlight plug-in: starts the app on the cameras named as
// arguments, prints the page, then takes one command a line (click NAME, select NAME INDEX,
// slide NAME VALUE) and prints the page again after each. Nothing is drawn.
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using WebCam3d_2._0;

namespace SilverlightHost
{
    public static class Program
    {
        /// <summary>
        /// Starts the app as the plug-in does: the machine's cameras, App created, Startup raised
        /// and the RootVisual shown, then the work that this queued.
        /// </summary>
        public static App Start(string[] cameras, Func<bool> answerAccess)
        {
            CaptureDeviceConfiguration.SetCameras(cameras, answerAccess);
            App app = new App();
            Run(app.Start);
            return app;
        }

        /// <summary>
        /// Runs one input as the plug-in does, then the work that it queued.
        /// </summary>
        public static void Run(Action input)
        {
            Deployment.Current.Dispatcher.Invoke(input);
            Deployment.Current.Dispatcher.RunQueued();
        }

        public static void Main(string[] args)
        {
            App app = Start(args, AskAccess);
            UserControl page = (UserControl)app.RootVisual;
            Print(page.Content);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Action input = Parse(page, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                if (input != null)
                {
                    Run(input);
                }
                Console.WriteLine("---");
                Print(page.Content);
            }
            app.Quit();
        }

        /// <summary>
        /// The access question, answered by y or n on the next line.
        /// </summary>
        private static bool AskAccess()
        {
            Console.WriteLine("Allow this page to use your camera? (y/n)");
            return Console.ReadLine()?.Trim() == "y";
        }

        /// <summary>
        /// The input that a command gives, or null, with a line that says why, when it gives none.
        /// </summary>
        private static Action Parse(FrameworkElement page, string[] words)
        {
            string verb = words.FirstOrDefault();
            Control control = words.Length > 1 ? page.FindName(words[1]) as Control : null;
            double value = 0;
            bool valueGiven = words.Length == 3 && double.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            object item = valueGiven && control is ComboBox ? ((ComboBox)control).ItemsSource?.Cast<object>().ElementAtOrDefault((int)value) : null;
            if (control != null && !control.IsEnabled)
            {
                Console.WriteLine(words[1] + " is disabled: refused");
            }
            else if (verb == "click" && words.Length == 2 && control is Button)
            {
                return ((Button)control).OnClick;
            }
            else if (verb == "select" && item != null)
            {
                return () => ((ComboBox)control).SelectedItem = item;
            }
            else if (verb == "slide" && valueGiven && control is Slider)
            {
                return () => ((Slider)control).Value = value;
            }
            else
            {
                Console.WriteLine("usage: click NAME, select NAME INDEX or slide NAME VALUE, with NAME a control of the page that fits");
            }
            return null;
        }

        /// <summary>
        /// Prints each named control and rectangle below the element with its state.
        /// </summary>
        private static void Print(UIElement element)
        {
            string state = null;
            if (element is Panel)
            {
                ((Panel)element).Children.ForEach(Print);
            }
            else if (element is Button)
            {
                state = "\"" + ((Button)element).Content + "\"";
            }
            else if (element is ComboBox)
            {
                ComboBox comboBox = (ComboBox)element;
                Func<object, object> display = item => item.GetType().GetProperty(comboBox.DisplayMemberPath).GetValue(item);
                state = "items [" + string.Join(", ", (comboBox.ItemsSource ?? new object[0]).Cast<object>().Select(display))
                    + "], selected " + (comboBox.SelectedItem == null ? "none" : display(comboBox.SelectedItem));
            }
            else if (element is Slider)
            {
                state = "value " + Number(((Slider)element).Value);
            }
            else if (element is Rectangle)
            {
                CaptureSource source = (((Rectangle)element).Fill as VideoBrush)?.Source;
                state = "left " + Number((double)element.GetValue(Canvas.LeftProperty)) + ", top " + Number((double)element.GetValue(Canvas.TopProperty))
                    + ", opacity " + Number(element.Opacity)
                    + ", fill " + (source == null ? "none" : source.VideoCaptureDevice.FriendlyName + " (" + source.State + ")")
                    + ", effect " + element.Effect?.GetType().Name;
            }
            if (state != null)
            {
                bool disabled = element is Control && !((Control)element).IsEnabled;
                Console.WriteLine(((FrameworkElement)element).Name + ": " + state + (disabled ? ", disabled" : ""));
            }
        }

        private static string Number(double value)
        {
            // Adding 0 shows -0 as 0
            return (value + 0).ToString(CultureInfo.InvariantCulture);
        }
    }
}
