using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using SilverlightHost;
using WebCam3d_2._0;
using Xunit;

// The runtime's cameras, dispatcher and console are shared, so one test runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebCam3d.Tests
{
    /// <summary>
    /// The app started as the host starts it, with its page's controls reached by name and its
    /// input run as the host runs it.
    /// </summary>
    internal sealed class StartedPage
    {
        public StartedPage(bool allowAccess, params string[] cameras)
        {
            Console.SetOut(Output);
            App = Program.Start(cameras, () =>
            {
                AccessAsked++;
                return allowAccess;
            });
            Page = (MainPage)App.RootVisual;
        }

        public App App { get; private set; }
        public MainPage Page { get; private set; }
        public StringWriter Output { get; } = new StringWriter();
        public int AccessAsked { get; private set; }

        public T Find<T>(string name)
        {
            return (T)Page.FindName(name);
        }

        public void Input(Action input)
        {
            Program.Run(input);
        }

        public void Click(string name)
        {
            Input(Find<Button>(name).OnClick);
        }

        public void Select(string name, int index)
        {
            ComboBox comboBox = Find<ComboBox>(name);
            Input(() => comboBox.SelectedItem = comboBox.ItemsSource.Cast<object>().ElementAt(index));
        }

        public void Slide(string name, double value)
        {
            Input(() => Find<Slider>(name).Value = value);
        }
    }
}
