// Replacement for the Infragistics control suite: buttons, labels and group boxes built on the
// System.Windows.Forms controls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public enum GroupBoxBorderStyle { Default, RoundedSolid, Rounded4 }
	public enum GroupBoxCaptionAlignment { Default, Near, Left }
	public enum GroupBoxViewStyle { Default, Classic, Visio2003 }

	public class UltraButton : Button
	{
		private Appearance appearance;

		public Appearance Appearance { get { return appearance; } set { appearance = value; value.ApplyTo(this); } }
	}

	public class UltraLabel : Label
	{
		private Appearance appearance;

		public Appearance Appearance { get { return appearance; } set { appearance = value; value.ApplyTo(this); } }
		public DefaultableBoolean UseFlatMode { get; set; }
	}

	/// <summary>
	/// A panel that draws a border and, when it has a caption, the caption in the header font;
	/// its padding keeps docked children inside the border.
	/// </summary>
	public class UltraGroupBox : Panel, ISupportInitialize
	{
		private Appearance appearance, headerAppearance;

		public UltraGroupBox()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			Padding = new Padding(2);
		}

		public Appearance Appearance { get { return appearance; } set { appearance = value; value.ApplyTo(this); } }
		/// <summary>
		/// BorderStyle, CaptionAlignment, HeaderBorderStyle and ViewStyle are only stored here, so
		/// painting always draws a square border with the caption at the left, whereas the
		/// Infragistics control draws them as these properties are set.
		/// </summary>
		public new GroupBoxBorderStyle BorderStyle { get; set; }
		public GroupBoxCaptionAlignment CaptionAlignment { get; set; }
		public Appearance HeaderAppearance { get { return headerAppearance; } set { headerAppearance = value; Invalidate(); } }
		public UIElementBorderStyle HeaderBorderStyle { get; set; }
		public GroupBoxViewStyle ViewStyle { get; set; }

		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				Padding = new Padding(2, string.IsNullOrEmpty(value) ? 2 : 19, 2, 2);
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int top = Text.Length == 0 ? 0 : 8;
			Color border = appearance == null || appearance.BorderColor.IsEmpty ? SystemColors.ControlDark : appearance.BorderColor;
			using (Pen pen = new Pen(border))
			{
				e.Graphics.DrawRectangle(pen, 0, top, Width - 1, Height - top - 1);
			}
			if (top == 0) return;
			Font font = headerAppearance == null ? Font : headerAppearance.FontData.Apply(Font);
			Size size = TextRenderer.MeasureText(Text, font);
			Rectangle caption = new Rectangle(6, 0, size.Width, size.Height);
			using (Brush brush = new SolidBrush(BackColor))
			{
				e.Graphics.FillRectangle(brush, caption);
			}
			TextRenderer.DrawText(e.Graphics, Text, font, caption, ForeColor);
			if (font != Font) font.Dispose();
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}
