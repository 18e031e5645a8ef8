/*
 * Checks that the started page gives the red layer a shader keeping only red and the blue layer
 * one that drops red, and reads each compiled shader resource to confirm those per-channel masks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Shapes;
using WebCam3d_2._0;
using WebCam3d_2_0.Shaders;
using Xunit;

namespace WebCam3d.Tests
{
    public class EffectTests
    {
        /// <summary>
        /// The four floats of "def c0" that the shader multiplies each pixel by.
        /// </summary>
        private static float[] Mask(string resource)
        {
            using (Stream stream = typeof(MainPage).Assembly.GetManifestResourceStream(resource))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // The leading words must match exactly, so the four floats read next are known to
                // be the constant's values; any other byte layout fails here instead of yielding
                // wrong numbers.
                Assert.Equal(0xFFFF0200, reader.ReadUInt32());
                Assert.Equal(new uint[] { 0x05000051, 0xA00F0000 }, new[] { reader.ReadUInt32(), reader.ReadUInt32() });
                return Enumerable.Range(0, 4).Select(i => reader.ReadSingle()).ToArray();
            }
        }

        [Fact]
        public void RedLayerKeepsRedOnly_BlueLayerDropsRed()
        {
            StartedPage started = new StartedPage(true, "Left Cam", "Right Cam");

            Assert.IsType<RedOnlyEffect>(started.Find<Rectangle>("RedRectangle").Effect);
            Assert.IsType<MinusRedEffect>(started.Find<Rectangle>("BlueRectangle").Effect);
            // Masks are in red, green, blue, alpha order, so red and alpha pass and the other
            // channels are zeroed.
            Assert.Equal(new float[] { 1, 0, 0, 1 }, Mask("Shaders/RedOnly.ps"));
            Assert.Equal(new float[] { 0, 1, 1, 1 }, Mask("Shaders/MinusRed.ps"));
        }
    }
}
