using System.Drawing;
using System.Windows.Forms;

namespace VeldaRex
{
	/// <summary>
	/// The panel the visualizer draws on: each paint draws the current Img over the client area,
	/// or shows the BackColor while there is none.
	/// </summary>
	public class DoubleBufferControl : Control
	{
		public enum GraphicTestMethods
		{
			DrawTest
		}

		public enum DoubleBufferMethod
		{
			BuiltInDoubleBuffer
		}

		private Image img;
		private DoubleBufferMethod paintMethod;

		public GraphicTestMethods GraphicTest { get; set; }

		/// <summary>
		/// BuiltInDoubleBuffer paints through the control's own double buffering, so the
		/// frequent redraws don't flicker.
		/// </summary>
		public DoubleBufferMethod PaintMethod
		{
			get => paintMethod;
			set
			{
				paintMethod = value;
				SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, value == DoubleBufferMethod.BuiltInDoubleBuffer);
			}
		}

		/// <summary>
		/// The picture to show; the one it replaces is disposed, since a new one comes with each
		/// redraw.
		/// </summary>
		public Image Img
		{
			get => img;
			set
			{
				Image old = img;
				img = value;
				if (old != null && old != value) old.Dispose();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (img != null) e.Graphics.DrawImage(img, ClientRectangle);
			base.OnPaint(e);
		}
	}
}
