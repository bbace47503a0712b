// Replacement for the Infragistics control suite: the check box, text, numeric and date editors
// built on the System.Windows.Forms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum MaskedEditTabNavigation { NextSection, NextControl }
}

namespace Infragistics.Win.UltraWinEditors
{
	public enum NumericType { Double }

	public class UltraCheckEditor : CheckBox
	{
		private Appearance appearance;

		public new Appearance Appearance { get { return appearance; } set { appearance = value; value.ApplyTo(this); } }
		public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }
		public bool UseAppStyling { get; set; }
		public DefaultableBoolean UseFlatMode { get { return FlatStyle == FlatStyle.Flat ? DefaultableBoolean.True : DefaultableBoolean.Default; } set { FlatStyle = value == DefaultableBoolean.True ? FlatStyle.Flat : FlatStyle.Standard; } }
		public DefaultableBoolean UseOsThemes { get; set; }
	}

	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		private Appearance appearance;

		public Appearance Appearance { get { return appearance; } set { appearance = value; value.ApplyTo(this); } }
		public bool ShowOverflowIndicator { get; set; }

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>
	/// A text box for a number. Value is the typed number as a double, kept between MinValue and
	/// MaxValue, or DBNull when the box is empty and Nullable.
	/// </summary>
	public class UltraNumericEditor : TextBox, ISupportInitialize
	{
		private Appearance appearance;

		public Appearance Appearance { get { return appearance; } set { appearance = value; value.ApplyTo(this); } }
		public new UIElementBorderStyle BorderStyle { get; set; }
		/// <summary>
		/// MaskInput, PromptChar and TabNavigation are only stored in this stub, while in
		/// Infragistics they set the editor's input mask and how Tab moves through its sections.
		/// </summary>
		public string MaskInput { get; set; }
		public object MaxValue { get; set; }
		public object MinValue { get; set; }
		public bool Nullable { get; set; }
		public string NullText { get; set; }
		public NumericType NumericType { get; set; }
		public char PromptChar { get; set; }
		public Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation TabNavigation { get; set; }
		public bool UseAppStyling { get; set; }
		public DefaultableBoolean UseOsThemes { get; set; }

		public object Value
		{
			get
			{
				double number;
				if (Text.Trim().Length == 0 && Nullable) return DBNull.Value;
				double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out number);
				if (MinValue != null) number = Math.Max(number, Convert.ToDouble(MinValue));
				if (MaxValue != null) number = Math.Min(number, Convert.ToDouble(MaxValue));
				return number;
			}
			set { Text = value == null || value == DBNull.Value ? "" : Convert.ToString(value, CultureInfo.CurrentCulture); }
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || (separator.IndexOf(e.KeyChar) >= 0 && Text.IndexOf(separator) < 0));
			base.OnKeyPress(e);
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>A date picker whose Value is the chosen DateTime, shown in FormatString.</summary>
	public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
	{
		private Appearance appearance;

		public Appearance Appearance { get { return appearance; } set { appearance = value; value.ApplyTo(this); } }
		public UIElementBorderStyle BorderStyle { get; set; }
		public UIElementButtonStyle ButtonStyle { get; set; }
		public string NullText { get; set; }
		public bool UseAppStyling { get; set; }
		public DefaultableBoolean UseOsThemes { get; set; }

		public string FormatString
		{
			get { return CustomFormat; }
			set
			{
				Format = DateTimePickerFormat.Custom;
				CustomFormat = value;
			}
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}

namespace Infragistics.Win.UltraWinToolTip
{
	public class UltraToolTipInfo
	{
		/// <summary>
		/// The image, title and enabled arguments are dropped in this stub and only the text is
		/// kept, unlike Infragistics, whose UltraToolTipInfo keeps them as ToolTipImage,
		/// ToolTipTitle and Enabled.
		/// </summary>
		public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
		{
			ToolTipText = toolTipText;
		}

		public string ToolTipText { get; set; }
	}

	/// <summary>Shows each control's tool tip text through a System.Windows.Forms.ToolTip.</summary>
	public class UltraToolTipManager : Component
	{
		private readonly ToolTip toolTip;

		public UltraToolTipManager(IContainer container)
		{
			toolTip = new ToolTip(container);
		}

		public Control ContainingControl { get; set; }
		/// <summary>
		/// DisplayStyle and ContainingControl are only stored here, and each tip is a plain
		/// ToolTip.
		/// </summary>
		public ToolTipDisplayStyle DisplayStyle { get; set; }

		public void SetUltraToolTip(Control control, UltraToolTipInfo toolTipInfo)
		{
			toolTip.SetToolTip(control, toolTipInfo.ToolTipText);
		}
	}
}
