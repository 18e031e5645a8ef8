// Stand-in for Silverlight's runtime (System.Windows.Controls): the controls and panels of the
// page with the state that the app and its XAML set; the host raises their input.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        /// <summary>
        /// Host: raises Click, as a press of the button does.
        /// </summary>
        public void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class ComboBox : Control
    {
        public IEnumerable ItemsSource { get; set; }
        public string DisplayMemberPath { get; set; }
        public object SelectedItem { get; set; }
    }

    public class Slider : Control
    {
        private double _value;

        public event RoutedPropertyChangedEventHandler<double> ValueChanged;

        public double Minimum { get; set; }
        public double Maximum { get; set; } = 10;

        /// <summary>
        /// Kept within Minimum and Maximum; a change raises ValueChanged.
        /// </summary>
        public double Value
        {
            get { return _value; }
            set
            {
                double oldValue = _value;
                _value = Math.Max(Minimum, Math.Min(Maximum, value));
                if (_value != oldValue && ValueChanged != null)
                {
                    ValueChanged(this, new RoutedPropertyChangedEventArgs<double>(oldValue, _value));
                }
            }
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty(typeof(double));
        public static readonly DependencyProperty TopProperty = new DependencyProperty(typeof(double));
    }
}
