// Stand-in for Silverlight's runtime (System.Windows.Media, .Effects, .Animation, .Shapes): the
// cameras, brushes, pixel shaders and storyboards that the app uses. No video is captured and
// nothing is drawn: a camera is a name that the host is given.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace System.Windows.Media
{
    public class Brush : DependencyObject
    {
    }

    public enum Stretch
    {
        UniformToFill
    }

    public class VideoBrush : Brush
    {
        public Stretch Stretch { get; set; }

        /// <summary>
        /// Host: the capture source that the brush shows.
        /// </summary>
        public CaptureSource Source { get; private set; }

        public void SetSource(CaptureSource source)
        {
            Source = source;
        }
    }

    public class VideoCaptureDevice
    {
        internal VideoCaptureDevice(string friendlyName)
        {
            FriendlyName = friendlyName;
        }

        public string FriendlyName { get; private set; }

        /// <summary>
        /// The started source that holds the camera, which one source can open at a time.
        /// </summary>
        internal CaptureSource Owner { get; set; }
    }

    public enum CaptureState
    {
        Stopped,
        Started
    }

    public class CaptureSource : DependencyObject
    {
        public VideoCaptureDevice VideoCaptureDevice { get; set; }
        public CaptureState State { get; private set; }

        public void Start()
        {
            if (!CaptureDeviceConfiguration.AllowedDeviceAccess)
            {
                throw new InvalidOperationException("Access to the camera has not been allowed.");
            }
            if (VideoCaptureDevice.Owner != null && VideoCaptureDevice.Owner != this)
            {
                throw new InvalidOperationException("The camera " + VideoCaptureDevice.FriendlyName + " is in use.");
            }
            VideoCaptureDevice.Owner = this;
            State = CaptureState.Started;
        }

        public void Stop()
        {
            if (State == CaptureState.Started)
            {
                VideoCaptureDevice.Owner = null;
            }
            State = CaptureState.Stopped;
        }
    }

    public static class CaptureDeviceConfiguration
    {
        private static ReadOnlyCollection<VideoCaptureDevice> _devices = new List<VideoCaptureDevice>().AsReadOnly();
        private static Func<bool> _answerAccess;

        public static bool AllowedDeviceAccess { get; private set; }

        /// <summary>
        /// Host: names the cameras of the machine and sets who answers the access question;
        /// access is not allowed until that answer is yes.
        /// </summary>
        public static void SetCameras(IEnumerable<string> friendlyNames, Func<bool> answerAccess)
        {
            _devices = friendlyNames.Select(name => new VideoCaptureDevice(name)).ToList().AsReadOnly();
            _answerAccess = answerAccess;
            AllowedDeviceAccess = false;
        }

        public static ReadOnlyCollection<VideoCaptureDevice> GetAvailableVideoCaptureDevices()
        {
            return _devices;
        }

        public static bool RequestDeviceAccess()
        {
            AllowedDeviceAccess = _answerAccess != null && _answerAccess();
            return AllowedDeviceAccess;
        }
    }
}

namespace System.Windows.Media.Effects
{
    public class Effect : DependencyObject
    {
    }

    public class PixelShader : DependencyObject
    {
        private Uri _uriSource;

        /// <summary>
        /// Reads the bytecode from the resource that the pack URI names; Silverlight takes
        /// ps_2_0 alone.
        /// </summary>
        public Uri UriSource
        {
            get { return _uriSource; }
            set
            {
                MemoryStream bytecode = new MemoryStream();
                using (Stream stream = XamlLoader.OpenResource(value))
                {
                    stream.CopyTo(bytecode);
                }
                if (bytecode.Length < 4 || BitConverter.ToUInt32(bytecode.ToArray(), 0) != 0xFFFF0200)
                {
                    throw new InvalidOperationException(value + " is not a ps_2_0 pixel shader.");
                }
                _uriSource = value;
            }
        }
    }

    public class ShaderEffect : Effect
    {
        protected PixelShader PixelShader { get; set; }

        protected static DependencyProperty RegisterPixelShaderSamplerProperty(string dependencyPropertyName, Type ownerType, int samplerRegisterIndex)
        {
            return new DependencyProperty(typeof(Brush));
        }

        /// <summary>
        /// There is no renderer to push the value to.
        /// </summary>
        protected void UpdateShaderValue(DependencyProperty dp)
        {
        }
    }
}

namespace System.Windows.Media.Animation
{
    public class Timeline : DependencyObject
    {
    }

    public class DoubleAnimation : Timeline
    {
        public double To { get; set; }
    }

    public class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty = new DependencyProperty(typeof(string));
        public static readonly DependencyProperty TargetPropertyProperty = new DependencyProperty(typeof(string));

        public List<Timeline> Children { get; } = new List<Timeline>();

        /// <summary>
        /// Sets each animation's target property to its To at once: there is no render clock.
        /// </summary>
        public void Begin()
        {
            foreach (DoubleAnimation animation in Children)
            {
                object target = NameScope[(string)animation.GetValue(TargetNameProperty)];
                target.GetType().GetProperty((string)animation.GetValue(TargetPropertyProperty)).SetValue(target, animation.To);
            }
        }
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public Media.Brush Fill { get; set; }
    }

    public class Rectangle : Shape
    {
    }
}
