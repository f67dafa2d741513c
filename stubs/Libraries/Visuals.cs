// Stand-in for the spectrum drawing of the BASS .NET wrapper, a renderer. The BASS stand-in
// decodes nothing, so there are no samples to draw: each picture is blank, of the asked size, in
// the asked background colour.
using System.Drawing;

namespace Un4seen.Bass.Misc
{
    public class Visuals
    {
        /// <summary>
        /// The colours other than the background, and the shape and quality options, are ignored
        /// here. In the wrapper they set how the spectrum is drawn.
        /// </summary>
        public Bitmap CreateSpectrum(int channel, int width, int height, Color color1, Color color2, Color background, bool linear, bool fullSpectrum, bool highQuality) =>
            Blank(width, height, background);

        public Bitmap CreateSpectrumLine(int channel, int width, int height, Color color1, Color color2, Color background, int lineWidth, int distance, bool linear, bool fullSpectrum, bool highQuality) =>
            Blank(width, height, background);

        public Bitmap CreateSpectrumLinePeak(int channel, int width, int height, Color color1, Color color2, Color peakColor, Color background, int lineWidth, int peakWidth, int distance, int peakDelay, bool linear, bool fullSpectrum, bool highQuality) =>
            Blank(width, height, background);

        public Bitmap CreateWaveForm(int channel, int width, int height, Color color1, Color color2, Color middleColor, Color background, int lineWidth, bool fullSpectrum, bool mono, bool highQuality) =>
            Blank(width, height, background);

        public Bitmap CreateSpectrumWave(int channel, int width, int height, Color color1, Color color2, Color background, int lineWidth, bool linear, bool fullSpectrum, bool highQuality) =>
            Blank(width, height, background);

        public Bitmap CreateSpectrumText(int channel, int width, int height, Color color1, Color color2, Color background, string text, bool linear, bool fullSpectrum, bool highQuality) =>
            Blank(width, height, background);

        public Bitmap CreateSpectrumDot(int channel, int width, int height, Color color1, Color color2, Color background, int dotWidth, int distance, bool linear, bool fullSpectrum, bool highQuality) =>
            Blank(width, height, background);

        public Bitmap CreateSpectrumEllipse(int channel, int width, int height, Color color1, Color color2, Color background, int lineWidth, int distance, bool linear, bool fullSpectrum, bool highQuality) =>
            Blank(width, height, background);

        public Bitmap CreateSpectrumBean(int channel, int width, int height, Color color1, Color color2, Color background, int beanWidth, bool linear, bool fullSpectrum, bool highQuality) =>
            Blank(width, height, background);

        /// <summary>
        /// Nothing is drawn, so no peaks are kept and there are none to clear.
        /// </summary>
        public void ClearPeaks()
        {
        }

        private static Bitmap Blank(int width, int height, Color background)
        {
            var image = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(image))
            {
                graphics.Clear(background);
            }
            return image;
        }
    }
}
