using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

namespace Bralerio.Windows.Forms.InfragisticsExtended
{
	public enum UltraTextBoxInputType
	{
		TextAndSpaceKeysOnly
	}

	/// <summary>A text editor that lets through only the keys its InputType allows.</summary>
	public class UltraTextBoxEx : UltraTextEditor
	{
		public UltraTextBoxInputType InputType { get; set; }

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// TextAndSpaceKeysOnly: letters, the space and the editing keys.
			e.Handled = !(char.IsLetter(e.KeyChar) || e.KeyChar == ' ' || char.IsControl(e.KeyChar));
			base.OnKeyPress(e);
		}
	}

	public class UltraNumericEditorEx : UltraNumericEditor
	{
	}

	public class UltraDateTimeEditorEx : UltraDateTimeEditor
	{
	}

	/// <summary>A combo that raises ValueChangedEx each time its value changes.</summary>
	public class UltraComboEx : UltraCombo
	{
		public delegate void ValueChangedExHandler(object sender, EventArgs e);

		public event ValueChangedExHandler ValueChangedEx;

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			if (ValueChangedEx != null) ValueChangedEx(this, e);
		}
	}

	public static class UltraMessageBox
	{
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(text, caption, buttons, icon);
		}
	}
}
