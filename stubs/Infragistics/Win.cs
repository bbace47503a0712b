// Replacement for the Infragistics control suite: a small working stand-in built on the
// System.Windows.Forms controls, holding only the members that the dialogs call.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }
	public enum ToolTipImage { Default }
	public enum ToolTipDisplayStyle { Default }
	public enum UIElementBorderStyle { Default, Solid, Etched }
	public enum UIElementButtonStyle { Default, WindowsXPCommand }
	public enum EmbeddableElementDisplayStyle { Default }

	/// <summary>
	/// Colours and font of a control or of a part of it. BackColor and the font take effect; the
	/// other colours have no Windows Forms counterpart and are kept as they are set.
	/// </summary>
	public class Appearance
	{
		private readonly FontData fontData = new FontData();

		public Color BackColor { get; set; }
		public Color BorderColor { get; set; }
		public Color BackColorDisabled { get; set; }
		public Color ForeColorDisabled { get; set; }
		public FontData FontData { get { return fontData; } }

		internal void ApplyTo(Control control)
		{
			if (!BackColor.IsEmpty) control.BackColor = BackColor;
			control.Font = fontData.Apply(control.Font);
		}
	}

	public class FontData
	{
		public string BoldAsString { get; set; }
		public string Name { get; set; }

		/// <summary>Gives the font with this name and boldness, or the font itself when neither is set.</summary>
		internal Font Apply(Font font)
		{
			FontStyle style = BoldAsString == "True" ? font.Style | FontStyle.Bold : font.Style;
			if (Name == null && style == font.Style) return font;
			return new Font(Name ?? font.FontFamily.Name, font.Size, style);
		}
	}
}
