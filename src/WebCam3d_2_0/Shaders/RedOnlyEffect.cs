/*
 * Applies a compiled pixel shader, read from a resource of the assembly, to the element it is set
 * on; the Input brush feeds sampler register 0.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace WebCam3d_2_0.Shaders
{
    public class RedOnlyEffect : ShaderEffect
    {
        public static readonly DependencyProperty InputProperty =
                             ShaderEffect.RegisterPixelShaderSamplerProperty("Input",
                                     typeof(RedOnlyEffect), 0);

        public RedOnlyEffect()
        {
            PixelShader pixelShader = new PixelShader();

            pixelShader.UriSource = new Uri("/WebCam3d_2.0;component/Shaders/RedOnly.ps", UriKind.Relative);

            this.PixelShader = pixelShader;

            // Sends the initial Input value to the shader, because no property change has fired
            // before this point.
            this.UpdateShaderValue(InputProperty);
        }

        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }
    }
}
