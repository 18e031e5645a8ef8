// Stand-in for Silverlight's runtime (System.Windows): the application model, dependency
// properties and routed events that the app uses, with a few members for the host that plays
// the browser plug-in. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyProperty
    {
        internal DependencyProperty(Type propertyType)
        {
            PropertyType = propertyType;
        }

        internal Type PropertyType { get; private set; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        /// <summary>
        /// The x:Name entries of the XAML that created this object; set by the loader.
        /// </summary>
        internal Dictionary<string, object> NameScope { get; set; }

        public object GetValue(DependencyProperty dp)
        {
            return _values.GetValueOrDefault(dp);
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            _values[dp] = value;
        }
    }

    public class UIElement : DependencyObject
    {
        public double Opacity { get; set; } = 1;
        public Media.Effects.Effect Effect { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        private object _dataContext;

        /// <summary>
        /// Properties bound with {Binding}, which follow the DataContext.
        /// </summary>
        internal readonly List<Reflection.PropertyInfo> Bindings = new List<Reflection.PropertyInfo>();

        public event RoutedEventHandler Loaded;

        public string Name { get; set; }
        public List<object> Resources { get; } = new List<object>();

        public object DataContext
        {
            get { return _dataContext; }
            set
            {
                _dataContext = value;
                foreach (Reflection.PropertyInfo property in Bindings)
                {
                    property.SetValue(this, value);
                }
            }
        }

        public object FindName(string name)
        {
            return NameScope?.GetValueOrDefault(name);
        }

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; private set; }
        public T NewValue { get; private set; }
    }

    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        /// <summary>
        /// Reads the XAML resource that the pack URI names onto the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        /// <summary>
        /// Host: raises Startup, then Loaded on the RootVisual that Startup set.
        /// </summary>
        public void Start()
        {
            Startup?.Invoke(this, new StartupEventArgs());
            (RootVisual as FrameworkElement)?.RaiseLoaded();
        }

        /// <summary>
        /// Host: raises Exit as the plug-in quits.
        /// </summary>
        public void Quit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Hands an exception that escaped a handler to UnhandledException; true when a handler
        /// marked it handled.
        /// </summary>
        internal bool ReportUnhandled(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(exception);
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public enum MessageBoxButton
    {
        OK
    }

    public static class MessageBox
    {
        /// <summary>
        /// Writes the box to the console, as the page would show it.
        /// </summary>
        public static void Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("[" + caption + "] " + messageBoxText);
        }
    }
}
