/*
 * Drives the volume track bar and the visualizer panel through their protected mouse handlers,
 * then checks what each leaves behind. The volume is followed through a press, a drag and wheel
 * notches at both ends of its range, counting its change events. The panel's mode is stepped by
 * clicks, and then a playing station gives it a picture whose drawn pixel is sampled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldaRex;
using Xunit;

namespace Tests
{
    public class ControlTests
    {
        [Fact]
        public void APressADragAndTheWheelSetTheVolumeWithinItsRange()
        {
            using (var window = new Window())
            {
                var volume = window.Get<ColorTrackBar>("volumeTrackBar");
                int changes = 0;
                // The handler is attached on the UI thread, so the counter sees every ValueChanged
                // raised by the steps below; the last assertion expects eight.
                window.Run(() => volume.ValueChanged += (sender, e) => changes++);
                // The tracker's middle goes from half its size to the width less that.
                double travel = volume.Width - volume.TrackerSize;
                // A press at 7.5 plus a quarter of the travel puts the tracker a quarter of the
                // way along the 0 to 100 range, which gives 25.
                Window.Raise(volume, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(7.5 + travel / 4), 12, 0));
                Assert.Equal(25, volume.Value);
                Window.Raise(volume, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, (int)Math.Round(7.5 + travel * 4 / 5), 12, 0));
                Assert.Equal(80, volume.Value);
                // The wheel is raised on the form, not on the track bar; one notch of 120 adds 2,
                // so 80 becomes 82.
                Window.Raise(window.Form, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(82, volume.Value);
                window.Run(() => volume.Value = 99);
                // From 99 a notch would give 101, and the value stops at 100; likewise 1 minus 2
                // stops at 0 below.
                Window.Raise(window.Form, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(100, volume.Value);
                window.Run(() => volume.Value = 1);
                Window.Raise(window.Form, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                Assert.Equal(0, volume.Value);
                Assert.Equal(8, changes);
            }
        }

        [Fact]
        public void ClicksStepTheVisualizerAndThePanelShowsItsPicture()
        {
            using (var window = new Window())
            {
                var panel = window.Get<DoubleBufferControl>("visualControl");
                // A left click takes the mode to 13, a second left click wraps it to 0, and a
                // right click takes 0 back to 13.
                Window.Raise(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(13, window.Get<int>("visualMode"));
                Window.Raise(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(0, window.Get<int>("visualMode"));
                Window.Raise(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                Assert.Equal(13, window.Get<int>("visualMode"));
                window.Station(8950, 60, "Los Andinos - Cielo de Cusco");
                window.Play();
                // Until returns the first picture size that is not null, and that size must equal
                // the panel's.
                Assert.Equal(panel.Size, Window.Until(() => window.Run(() => panel.Img?.Size)));
                // The 13th picture's background is black; the panel's own is not.
                Assert.Equal(Color.Black.ToArgb(), window.Run(() =>
                {
                    var shown = new Bitmap(panel.Width, panel.Height);
                    panel.DrawToBitmap(shown, panel.ClientRectangle);
                    return shown.GetPixel(10, 10).ToArgb();
                }));
            }
        }
    }
}
