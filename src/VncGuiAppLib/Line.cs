using System.Drawing;
using System.Windows.Forms;

namespace VncGuiAppLib
{
	/// <summary>
	/// A horizontal rule: a line LineWidth pixels thick, drawn in ForeColor across the control.
	/// </summary>
	public class Line : Control
	{
		private int lineWidth = 1;

		public int LineWidth
		{
			get { return lineWidth; }
			set
			{
				lineWidth = value;
				Invalidate();
			}
		}

		public Line()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Pen pen = new Pen(ForeColor, lineWidth))
			{
				int y = Height / 2;
				e.Graphics.DrawLine(pen, 0, y, Width, y);
			}
		}
	}
}
