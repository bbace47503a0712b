/*
 * Lets the user build a list of up to five filter conditions, each a column, an operator and a
 * value, and hands them back to the caller as a DataTable. The caller supplies the selectable
 * columns through ColumnNamesTable before the form loads. On load the operator, column and yes/no
 * lists are filled and the conditions grid is bound to a table that is created once. Picking a
 * column shows the value editor for its data type and narrows the operator list to the operators
 * allowed for that type. Add validates input and appends a row, and Delete removes the active row.
 * OK and Cancel only hide the form and record the choice in ToBeClosed, so the caller reads
 * ToBeClosed and FilterConditionsTable afterwards.
 */
using System; 
using System.Data;
using System.Drawing; 
using System.Windows.Forms; 
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc; 
using Bralerio.AppServices.Exception;
using Bralerio.Shared.VMGold;
using Bralerio.Windows.Forms.VMGold;

namespace Bralerio.Windows.Forms.VMGold
{
    public class SearchForm : Bralerio.Windows.Forms.VMGold.BaseMiscellaneousForm
	{
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Bralerio.Windows.Forms.InfragisticsExtended.UltraTextBoxEx utxtValue;
        private Bralerio.Windows.Forms.InfragisticsExtended.UltraNumericEditorEx unumValue;
        private Bralerio.Windows.Forms.InfragisticsExtended.UltraDateTimeEditorEx udtpckValue;
        private Infragistics.Win.Misc.UltraButton ubtnAdd;
        private Infragistics.Win.Misc.UltraGroupBox ugrpbxFilterConditions;
        private Bralerio.Windows.Forms.InfragisticsExtended.UltraComboEx ucmbColumnNames;
        private Bralerio.Windows.Forms.InfragisticsExtended.UltraComboEx ucmbOperator;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private Infragistics.Win.Misc.UltraButton ubtnDelete;
        private Infragistics.Win.Misc.UltraButton ubtnOK;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugrdFilterConditions;
        private Infragistics.Win.Misc.UltraButton ubtnClose;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Bralerio.Windows.Forms.InfragisticsExtended.UltraComboEx ucboYesNo;
        /// <summary>
        /// Owns the tooltip manager, which is created with this container, so disposing it in
        /// Dispose releases the manager as well.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// columnNamesTable comes from the caller and must have ColumnsNames, ColumnsDBNames and
        /// ColumnsDataType columns. filterConditionsTable holds the chosen conditions and is
        /// created on first load.
        /// </summary>
        private DataTable columnNamesTable = null,
            filterConditionsTable = null;
        /// <summary>
        /// Set to false only by OK. Load, Cancel and Escape set it back to true.
        /// </summary>
        private bool toBeClosed = true; 
        
        /// <summary>
        /// Used as row positions in filterOperatorTable, not as FilterOperator values. They match
        /// the order in which FillOperatorsCombo adds its rows.
        /// </summary>
        private const byte EQUALS = 0;
        private const byte CONTAINS = 8;
        /// <summary>
        /// Always holds all nine operator rows. The combo is bound to its DefaultView, which
        /// ucmbColumnNames_ValueChanged filters per column type.
        /// </summary>
        private DataTable filterOperatorTable = null;
        

		public SearchForm()
		{
			// 
			// Required for Windows Form Designer support
			// 
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The date, numeric and text editors and the yes/no combo share one position near x 385,
		/// so only the one made visible by ucmbColumnNames_ValueChanged is seen. The yes/no combo
		/// starts hidden. label1 is one pixel wide and serves as a divider before OK. The numeric
		/// editor accepts 0 to 999999.9999 and may be left null.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Click here to delete the selected criteria", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ubtnOK = new Infragistics.Win.Misc.UltraButton();
            this.ubtnDelete = new Infragistics.Win.Misc.UltraButton();
            this.ugrpbxFilterConditions = new Infragistics.Win.Misc.UltraGroupBox();
            this.ugrdFilterConditions = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ubtnAdd = new Infragistics.Win.Misc.UltraButton();
            this.udtpckValue = new Bralerio.Windows.Forms.InfragisticsExtended.UltraDateTimeEditorEx();
            this.unumValue = new Bralerio.Windows.Forms.InfragisticsExtended.UltraNumericEditorEx();
            this.utxtValue = new Bralerio.Windows.Forms.InfragisticsExtended.UltraTextBoxEx();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ucmbColumnNames = new Bralerio.Windows.Forms.InfragisticsExtended.UltraComboEx();
            this.ucmbOperator = new Bralerio.Windows.Forms.InfragisticsExtended.UltraComboEx();
            this.ubtnClose = new Infragistics.Win.Misc.UltraButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.ucboYesNo = new Bralerio.Windows.Forms.InfragisticsExtended.UltraComboEx();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugrpbxFilterConditions)).BeginInit();
            this.ugrpbxFilterConditions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugrdFilterConditions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udtpckValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unumValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utxtValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucmbColumnNames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucmbOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucboYesNo)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox3
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(126)))), ((int)(((byte)(126)))));
            this.ultraGroupBox3.Appearance = appearance1;
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.ultraGroupBox3.Controls.Add(this.ucboYesNo);
            this.ultraGroupBox3.Controls.Add(this.label1);
            this.ultraGroupBox3.Controls.Add(this.ubtnOK);
            this.ultraGroupBox3.Controls.Add(this.ubtnDelete);
            this.ultraGroupBox3.Controls.Add(this.ugrpbxFilterConditions);
            this.ultraGroupBox3.Controls.Add(this.ubtnAdd);
            this.ultraGroupBox3.Controls.Add(this.udtpckValue);
            this.ultraGroupBox3.Controls.Add(this.unumValue);
            this.ultraGroupBox3.Controls.Add(this.utxtValue);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox3.Controls.Add(this.ucmbColumnNames);
            this.ultraGroupBox3.Controls.Add(this.ucmbOperator);
            this.ultraGroupBox3.Controls.Add(this.ubtnClose);
            this.ultraGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(618, 227);
            this.ultraGroupBox3.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.Location = new System.Drawing.Point(424, 191);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1, 30);
            this.label1.TabIndex = 11;
            // 
            // ubtnOK
            // 
            appearance2.ForeColorDisabled = System.Drawing.SystemColors.ControlDarkDark;
            this.ubtnOK.Appearance = appearance2;
            this.ubtnOK.Location = new System.Drawing.Point(443, 194);
            this.ubtnOK.Name = "ubtnOK";
            this.ubtnOK.Size = new System.Drawing.Size(75, 25);
            this.ubtnOK.TabIndex = 8;
            this.ubtnOK.Text = "&OK";
            this.ubtnOK.Click += new System.EventHandler(this.ubtnOK_Click);
            // 
            // ubtnDelete
            // 
            appearance3.ForeColorDisabled = System.Drawing.SystemColors.ControlDarkDark;
            this.ubtnDelete.Appearance = appearance3;
            this.ubtnDelete.Location = new System.Drawing.Point(296, 194);
            this.ubtnDelete.Name = "ubtnDelete";
            this.ubtnDelete.Size = new System.Drawing.Size(112, 25);
            this.ubtnDelete.TabIndex = 10;
            this.ubtnDelete.Text = "&Delete criteria";
            ultraToolTipInfo1.ToolTipText = "Click here to delete the selected criteria";
            this.ultraToolTipManager1.SetUltraToolTip(this.ubtnDelete, ultraToolTipInfo1);
            this.ubtnDelete.Click += new System.EventHandler(this.ubtnDelete_Click);
            // 
            // ugrpbxFilterConditions
            // 
            this.ugrpbxFilterConditions.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Near;
            this.ugrpbxFilterConditions.Controls.Add(this.ugrdFilterConditions);
            appearance4.FontData.BoldAsString = "True";
            this.ugrpbxFilterConditions.HeaderAppearance = appearance4;
            this.ugrpbxFilterConditions.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugrpbxFilterConditions.Location = new System.Drawing.Point(10, 44);
            this.ugrpbxFilterConditions.Name = "ugrpbxFilterConditions";
            this.ugrpbxFilterConditions.Size = new System.Drawing.Size(592, 143);
            this.ugrpbxFilterConditions.TabIndex = 7;
            this.ugrpbxFilterConditions.Text = "&Selected criteria";
            this.ugrpbxFilterConditions.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Visio2003;
            // 
            // ugrdFilterConditions
            // 
            this.ugrdFilterConditions.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            appearance5.FontData.BoldAsString = "True";
            this.ugrdFilterConditions.DisplayLayout.CaptionAppearance = appearance5;
            this.ugrdFilterConditions.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ugrdFilterConditions.DisplayLayout.MaxColScrollRegions = 1;
            this.ugrdFilterConditions.DisplayLayout.MaxRowScrollRegions = 1;
            this.ugrdFilterConditions.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ugrdFilterConditions.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ugrdFilterConditions.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            appearance6.FontData.BoldAsString = "True";
            this.ugrdFilterConditions.DisplayLayout.Override.FixedHeaderAppearance = appearance6;
            appearance7.FontData.BoldAsString = "True";
            this.ugrdFilterConditions.DisplayLayout.Override.FixedRowAppearance = appearance7;
            appearance8.FontData.BoldAsString = "True";
            this.ugrdFilterConditions.DisplayLayout.Override.HeaderAppearance = appearance8;
            this.ugrdFilterConditions.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            appearance9.FontData.BoldAsString = "False";
            this.ugrdFilterConditions.DisplayLayout.Override.RowSelectorHeaderAppearance = appearance9;
            this.ugrdFilterConditions.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ExtendFirstColumn;
            this.ugrdFilterConditions.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.None;
            this.ugrdFilterConditions.DisplayLayout.Override.RowSelectorWidth = 1;
            this.ugrdFilterConditions.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.ugrdFilterConditions.DisplayLayout.Override.RowSizingAutoMaxLines = 10;
            this.ugrdFilterConditions.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugrdFilterConditions.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugrdFilterConditions.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugrdFilterConditions.DisplayLayout.Override.SupportDataErrorInfo = Infragistics.Win.UltraWinGrid.SupportDataErrorInfo.RowsAndCells;
            this.ugrdFilterConditions.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Show;
            this.ugrdFilterConditions.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ugrdFilterConditions.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugrdFilterConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugrdFilterConditions.Location = new System.Drawing.Point(2, 19);
            this.ugrdFilterConditions.Name = "ugrdFilterConditions";
            this.ugrdFilterConditions.Size = new System.Drawing.Size(588, 122);
            this.ugrdFilterConditions.TabIndex = 0;
            // 
            // ubtnAdd
            // 
            appearance10.ForeColorDisabled = System.Drawing.SystemColors.ControlDarkDark;
            this.ubtnAdd.Appearance = appearance10;
            this.ubtnAdd.Location = new System.Drawing.Point(527, 12);
            this.ubtnAdd.Name = "ubtnAdd";
            this.ubtnAdd.Size = new System.Drawing.Size(75, 25);
            this.ubtnAdd.TabIndex = 6;
            this.ubtnAdd.Text = "&Add";
            this.ubtnAdd.Click += new System.EventHandler(this.ubtnAdd_Click);
            // 
            // udtpckValue
            // 
            appearance11.BackColor = System.Drawing.Color.White;
            appearance11.BackColorDisabled = System.Drawing.Color.White;
            appearance11.BorderColor = System.Drawing.Color.DarkGray;
            appearance11.ForeColorDisabled = System.Drawing.Color.Gray;
            this.udtpckValue.Appearance = appearance11;
            this.udtpckValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.udtpckValue.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommand;
            this.udtpckValue.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.udtpckValue.FormatString = "dd/MM/yyyy";
            this.udtpckValue.Location = new System.Drawing.Point(385, 13);
            this.udtpckValue.Name = "udtpckValue";
            this.udtpckValue.NullText = "(None)";
            this.udtpckValue.Size = new System.Drawing.Size(114, 20);
            this.udtpckValue.TabIndex = 3;
            this.udtpckValue.UseAppStyling = false;
            this.udtpckValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // unumValue
            // 
            appearance12.BackColor = System.Drawing.Color.White;
            appearance12.BackColorDisabled = System.Drawing.Color.White;
            appearance12.BorderColor = System.Drawing.Color.DarkGray;
            appearance12.ForeColorDisabled = System.Drawing.Color.Gray;
            this.unumValue.Appearance = appearance12;
            this.unumValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.unumValue.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unumValue.Location = new System.Drawing.Point(385, 13);
            this.unumValue.MaskInput = "nnnnnn.nnnn";
            this.unumValue.MaxValue = ((object)(999999.9999D));
            this.unumValue.MinValue = 0;
            this.unumValue.Name = "unumValue";
            this.unumValue.Nullable = true;
            this.unumValue.NullText = "0";
            this.unumValue.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.unumValue.PromptChar = ' ';
            this.unumValue.Size = new System.Drawing.Size(82, 20);
            this.unumValue.TabIndex = 4;
            this.unumValue.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            this.unumValue.UseAppStyling = false;
            this.unumValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // utxtValue
            // 
            appearance13.BackColorDisabled = System.Drawing.SystemColors.Window;
            appearance13.ForeColorDisabled = System.Drawing.SystemColors.ControlDark;
            this.utxtValue.Appearance = appearance13;
            this.utxtValue.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.utxtValue.InputType = Bralerio.Windows.Forms.InfragisticsExtended.UltraTextBoxInputType.TextAndSpaceKeysOnly;
            this.utxtValue.Location = new System.Drawing.Point(385, 12);
            this.utxtValue.Name = "utxtValue";
            this.utxtValue.ShowOverflowIndicator = true;
            this.utxtValue.Size = new System.Drawing.Size(122, 22);
            this.utxtValue.TabIndex = 5;
            // 
            // ultraLabel1
            // 
            appearance14.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel1.Appearance = appearance14;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 16);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(29, 15);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "&Filter";
            this.ultraLabel1.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
            // 
            // ucmbColumnNames
            // 
            this.ucmbColumnNames.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance15.BackColorDisabled = System.Drawing.SystemColors.Window;
            appearance15.ForeColorDisabled = System.Drawing.SystemColors.ControlDark;
            this.ucmbColumnNames.Appearance = appearance15;
            this.ucmbColumnNames.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.ucmbColumnNames.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ucmbColumnNames.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Show;
            this.ucmbColumnNames.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ucmbColumnNames.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.ucmbColumnNames.LimitToList = true;
            this.ucmbColumnNames.Location = new System.Drawing.Point(56, 12);
            this.ucmbColumnNames.Name = "ucmbColumnNames";
            this.ucmbColumnNames.NullText = "(None)";
            this.ucmbColumnNames.Size = new System.Drawing.Size(160, 23);
            this.ucmbColumnNames.TabIndex = 1;
            this.ucmbColumnNames.ValueChanged += new System.EventHandler(this.ucmbColumnNames_ValueChanged);
            // 
            // ucmbOperator
            // 
            this.ucmbOperator.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance16.BackColorDisabled = System.Drawing.SystemColors.Window;
            appearance16.ForeColorDisabled = System.Drawing.SystemColors.ControlDark;
            this.ucmbOperator.Appearance = appearance16;
            this.ucmbOperator.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.ucmbOperator.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ucmbOperator.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Show;
            this.ucmbOperator.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ucmbOperator.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.ucmbOperator.LimitToList = true;
            this.ucmbOperator.Location = new System.Drawing.Point(235, 12);
            this.ucmbOperator.Name = "ucmbOperator";
            this.ucmbOperator.NullText = "(None)";
            this.ucmbOperator.Size = new System.Drawing.Size(128, 23);
            this.ucmbOperator.TabIndex = 2;
            this.ucmbOperator.ValueChangedEx += new Bralerio.Windows.Forms.InfragisticsExtended.UltraComboEx.ValueChangedExHandler(this.ucmbOperator_ValueChangedEx);
            // 
            // ubtnClose
            // 
            appearance17.ForeColorDisabled = System.Drawing.SystemColors.ControlDarkDark;
            this.ubtnClose.Appearance = appearance17;
            this.ubtnClose.Location = new System.Drawing.Point(525, 194);
            this.ubtnClose.Name = "ubtnClose";
            this.ubtnClose.Size = new System.Drawing.Size(75, 25);
            this.ubtnClose.TabIndex = 9;
            this.ubtnClose.Text = "&Cancel";
            this.ubtnClose.Click += new System.EventHandler(this.ubtnClose_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            this.ultraToolTipManager1.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Default;
            // 
            // ucboYesNo
            // 
            this.ucboYesNo.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance18.BackColorDisabled = System.Drawing.SystemColors.Window;
            appearance18.ForeColorDisabled = System.Drawing.SystemColors.ControlDark;
            this.ucboYesNo.Appearance = appearance18;
            this.ucboYesNo.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.ucboYesNo.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ucboYesNo.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Show;
            this.ucboYesNo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ucboYesNo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.ucboYesNo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.ucboYesNo.LimitToList = true;
            this.ucboYesNo.Location = new System.Drawing.Point(385, 13);
            this.ucboYesNo.Name = "ucboYesNo";
            this.ucboYesNo.NullText = "(None)";
            this.ucboYesNo.Size = new System.Drawing.Size(87, 23);
            this.ucboYesNo.TabIndex = 12;
            this.ucboYesNo.Visible = false;
            // 
            // SearchForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(618, 227);
            this.Controls.Add(this.ultraGroupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MinimizeBox = false;
            this.Name = "SearchForm";
            this.Text = "Filter Criteria";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchForm_KeyDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SearchForm_Closing);
            this.Load += new System.EventHandler(this.SearchForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugrpbxFilterConditions)).EndInit();
            this.ugrpbxFilterConditions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugrdFilterConditions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udtpckValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unumValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utxtValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucmbColumnNames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucmbOperator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucboYesNo)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Must be set before the form is first shown, because Load binds it to the column combo
        /// and reads its first row.
        /// </summary>
        public DataTable ColumnNamesTable
        {
            set
            {
                columnNamesTable = value;
            }
        }

        /// <summary>
        /// Stays null until Load has run. The hidden ColumnDBName, OperatorValue and DataType
        /// columns are still part of the returned table.
        /// </summary>
        public DataTable FilterConditionsTable
        {
            get
            {
                return filterConditionsTable;
            }
        }

        /// <summary>
        /// The caller checks this after the form hides: false means the user confirmed with OK.
        /// </summary>
        public bool ToBeClosed
        {
            get
            {
                return toBeClosed;
            }
        }

        private void SearchForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                #region Bind Operator and column names combo boxes and initialize Grid

                // The operator list must be filled before the column combo. Selecting the first
                // column raises ucmbColumnNames_ValueChanged, which reads filterOperatorTable and
                // sets the operator combo.
                FillOperatorsCombo();

                FillColumnNamesCombo();

                FillYesNoCombo();

                InitializeGrid();

                #endregion

                //Initializing toBeClosed to default value as true
                toBeClosed = true;

                // Removes any error icons still showing on the column, operator and criteria
                // controls.
                ClearErrors();

            }
            catch (System.Exception exception)
            {
                // Failures are reported through ProcessError and not rethrown, so the form still
                // opens.
                this.ProcessError(exception, HandlerBahaviourType.None);
            }
        }

        /// <summary>
        /// Initializes the grid which will bind selected filter criteria.
        /// </summary>
        private void InitializeGrid()
        {
            try
            {

                // If the table already exists, it and the grid binding are kept, so conditions
                // already added are not discarded.
                if (filterConditionsTable != null ) return;

                filterConditionsTable = new DataTable();

                // Every value is stored as text in Value, whatever its type. DataType keeps the
                // column's type name so the type can be told apart again later.
                filterConditionsTable.Columns.Add("ColumnName", typeof(string));
                filterConditionsTable.Columns.Add("ColumnDBName", typeof(string));
                filterConditionsTable.Columns.Add("OperatorName", typeof(string));
                filterConditionsTable.Columns.Add("OperatorValue", typeof(byte));
                filterConditionsTable.Columns.Add("DataType", typeof(string));
                filterConditionsTable.Columns.Add("Value", typeof(string));

                // Binding creates the band's columns, so the layout settings below can only run
                // after this line.
                ugrdFilterConditions.DataSource = filterConditionsTable;

                //Column Name Settings
                this.ugrdFilterConditions.DisplayLayout.Bands[0].Columns["ColumnName"].Header.Caption = "Column Name";
                this.ugrdFilterConditions.DisplayLayout.Bands[0].Columns["ColumnName"].Width = 200;
                // Cells are disabled so rows change only through Add and Delete, never by editing
                // in place.
                this.ugrdFilterConditions.DisplayLayout.Bands[0].Columns["ColumnName"].CellActivation = Activation.Disabled;
                this.ugrdFilterConditions.DisplayLayout.Bands[0].Columns["DataType"].Hidden = true;
                this.ugrdFilterConditions.DisplayLayout.Bands[0].Columns["OperatorValue"].Hidden = true;
                this.ugrdFilterConditions.DisplayLayout.Bands[0].Columns["ColumnDBName"].Hidden = true;
                //Operator Name Settings
                this.ugrdFilterConditions.DisplayLayout.Bands[0].Columns["OperatorName"].Header.Caption = "Operator";
                this.ugrdFilterConditions.DisplayLayout.Bands[0].Columns["OperatorName"].Width = 150;
                this.ugrdFilterConditions.DisplayLayout.Bands[0].Columns["OperatorName"].CellActivation = Activation.Disabled;
                //Value
                this.ugrdFilterConditions.DisplayLayout.Bands[0].Columns["Value"].CellActivation = Activation.Disabled;

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Fills the column names combo box.
        /// </summary>
        private void FillColumnNamesCombo()
        {
            try
            {
                // Binding first creates the band columns that the following lines look up by name,
                // so the supplied table must contain all three names.
                ucmbColumnNames.DataSource = columnNamesTable;

                ucmbColumnNames.DisplayLayout.Bands[0].ColHeadersVisible = false;

                ucmbColumnNames.DisplayLayout.Bands[0].Columns["ColumnsDataType"].Hidden = true;
                ucmbColumnNames.DisplayLayout.Bands[0].Columns["ColumnsDBNames"].Hidden = true;
                ucmbColumnNames.DisplayLayout.Bands[0].Columns["ColumnsNames"].Width = ucmbColumnNames.Width;

                if (!(columnNamesTable == null || columnNamesTable.Rows.Count <= 0))
                {
                    // Clearing the value first makes ValueChanged fire even when the combo already
                    // holds the first row. That sets the editor and the operator list for the
                    // initial column.
                    ucmbColumnNames.Value = null;
                    ucmbColumnNames.Value = columnNamesTable.Rows[0]["ColumnsNames"];
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Fills the filter operators.
        /// </summary>
        private void FillOperatorsCombo()
        {
            try
            {
                // Rebuilt on every call. The row order matters, because EQUALS and CONTAINS pick
                // rows by position.
                filterOperatorTable = new DataTable();

                filterOperatorTable.Columns.Add("FilterName", typeof(string));
                filterOperatorTable.Columns.Add("FilterValue", typeof(byte));

                filterOperatorTable.Rows.Add(new object[] { "Equals to", Bralerio.Shared.VMGold.FilterOperator.Equals });
                filterOperatorTable.Rows.Add(new object[] { "Not equals to", Bralerio.Shared.VMGold.FilterOperator.NotEquals });
                filterOperatorTable.Rows.Add(new object[] { "Greater than", Bralerio.Shared.VMGold.FilterOperator.GreaterThan });
                filterOperatorTable.Rows.Add(new object[] { "Greater than or equals to", Bralerio.Shared.VMGold.FilterOperator.GreaterThanOrEqualsTo });
                filterOperatorTable.Rows.Add(new object[] { "Less than", Bralerio.Shared.VMGold.FilterOperator.LessThan });
                filterOperatorTable.Rows.Add(new object[] { "Less than or equals to", Bralerio.Shared.VMGold.FilterOperator.LessThanOrEqualsTo });
                filterOperatorTable.Rows.Add(new object[] { "Starts with", Bralerio.Shared.VMGold.FilterOperator.Like });
                filterOperatorTable.Rows.Add(new object[] { "Ends with", Bralerio.Shared.VMGold.FilterOperator.ReverseLike });
                // Unlike the fixed labels above, this display text is taken from the enum member's
                // name.
                filterOperatorTable.Rows.Add(new object[] { Bralerio.Shared.VMGold.FilterOperator.Contains.ToString(), Bralerio.Shared.VMGold.FilterOperator.Contains });

                ucmbOperator.DataSource = filterOperatorTable;

                ucmbOperator.DisplayMember = "FilterName";
                // With FilterValue as the value member, ucmbOperator.Value is the operator's byte,
                // which Add stores in OperatorValue.
                ucmbOperator.ValueMember = "FilterValue";

                this.ucmbOperator.DisplayLayout.Bands[0].ColHeadersVisible = false;
                // The name column is made 30 pixels wider than the combo.
                this.ucmbOperator.DisplayLayout.Bands[0].Columns["FilterName"].Width = ucmbOperator.Width + 30;
                this.ucmbOperator.DisplayLayout.Bands[0].Columns["FilterValue"].Hidden = true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Fills the Yes and No combo box.
        /// </summary>
        private void FillYesNoCombo()
        {
            DataTable dtYesNo = null;
            DataRow dr = null;

            try
            {
                dtYesNo = new DataTable();

                // Both the display and the value are the text YES or NO, which Add copies as is
                // into the Value column.
                dtYesNo.Columns.Add("YesNo", typeof(string));

                dr = dtYesNo.NewRow();
                dr["YesNo"] = "YES";
                dtYesNo.Rows.Add(dr);
                dr = null;

                dr = dtYesNo.NewRow();
                dr["YesNo"] = "NO";
                dtYesNo.Rows.Add(dr);
                dr = null;

                ucboYesNo.DataSource = dtYesNo;

                ucboYesNo.DisplayMember = "YesNo";
                ucboYesNo.ValueMember = "YesNo";

                this.ucboYesNo.DisplayLayout.Bands[0].ColHeadersVisible = false;

                // Starts with YES selected, so a Boolean condition always has a value.
                ucboYesNo.Value = dtYesNo.Rows[0]["YesNo"].ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Shows or hides the controls based on the column names selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucmbColumnNames_ValueChanged(object sender, System.EventArgs e)
        {
            string filterQuery = "";
            try
            {
                errorProvider1.SetError(ucmbColumnNames, "");

                // SelectedRow is null when the combo is cleared. In that case the visible editor
                // and the operator list are left as they were.
                if (!(ucmbColumnNames.SelectedRow == null || ucmbColumnNames.SelectedRow.Cells["ColumnsDataType"].Value == null))
                {
                    // Compares full .NET type names as text. Any type name not listed falls to the
                    // numeric default.
                    switch (ucmbColumnNames.SelectedRow.Cells["ColumnsDataType"].Value.ToString().Trim())
                    {
                        case "System.DateTime":
                            // Dates keep the six comparison operators and lose the three
                            // text-matching ones.
                            filterQuery = "FilterValue <> " + (byte)FilterOperator.Like + " AND FilterValue <> " + (byte)FilterOperator.ReverseLike + " AND FilterValue <> " + (byte)FilterOperator.Contains;

                            udtpckValue.Visible = true;
                            ucboYesNo.Visible = false;
                            utxtValue.Visible = false;
                            unumValue.Visible = false;

                            // Row EQUALS is "Equals to", which the filter query keeps for every
                            // data type, so this default is always in the filtered list.
                            this.ucmbOperator.Value = filterOperatorTable.Rows[EQUALS]["FilterValue"];

                            break;

                        case "System.String":
                            // Text keeps five operators: Equals, Not equals, Starts with, Ends
                            // with and Contains. The four ordering comparisons are dropped.
                            filterQuery = "FilterValue <> " + (byte)FilterOperator.GreaterThan + " AND FilterValue <> " + (byte)FilterOperator.GreaterThanOrEqualsTo + " AND FilterValue <> " + (byte)FilterOperator.LessThan + " AND FilterValue <> " + (byte)FilterOperator.LessThanOrEqualsTo;

                            utxtValue.Visible = true;
                            ucboYesNo.Visible = false;
                            udtpckValue.Visible = false;
                            unumValue.Visible = false;

                            // Row CONTAINS is the ninth operator row, added last in FillOperatorsCombo,
                            // so text columns default to Contains. Changing the order or number of
                            // operator rows there changes this default without any error.
                            this.ucmbOperator.Value = filterOperatorTable.Rows[CONTAINS]["FilterValue"];

                            break;

                        case "System.Boolean":
                            // Booleans keep only Equals, which matches the yes/no combo offering a
                            // single value.
                            filterQuery = "FilterValue = " + (byte)FilterOperator.Equals;

                            ucboYesNo.Visible = true;
                            utxtValue.Visible = false;
                            udtpckValue.Visible = false;
                            unumValue.Visible = false;

                            this.ucmbOperator.Value = filterOperatorTable.Rows[EQUALS]["FilterValue"];

                            break;

                        default:
                            // Any other type, for example System.Int32 or System.Decimal, is
                            // treated as a number. It gets the numeric editor and the same
                            // operator set as dates.
                            filterQuery = "FilterValue <> " + (byte)FilterOperator.Like + " AND FilterValue <> " + (byte)FilterOperator.ReverseLike + " AND FilterValue <> " + (byte)FilterOperator.Contains;

                            unumValue.Visible = true;
                            ucboYesNo.Visible = false;
                            utxtValue.Visible = false;
                            udtpckValue.Visible = false;

                            this.ucmbOperator.Value = filterOperatorTable.Rows[EQUALS]["FilterValue"];

                            break;
                    }

                    // The filter applies only to the view. filterOperatorTable.Rows still holds
                    // all rows, so the EQUALS and CONTAINS lookups above stay valid.
                    filterOperatorTable.DefaultView.RowFilter = filterQuery;

                    // Rebinding to the filtered view limits the drop-down to the operators allowed
                    // for the chosen column type.
                    this.ucmbOperator.DataSource = filterOperatorTable.DefaultView;
                }
            }
            catch (System.Exception exception)
            {
                this.ProcessError(exception, HandlerBahaviourType.None);
            }
        }

        /// <summary>
        /// Validates the selections, then appends one condition row built from the visible editor.
        /// Validation errors are raised as an exception and shown next to the controls in the first
        /// catch below.
        /// </summary>
        private void ubtnAdd_Click(object sender, System.EventArgs e)
        {
            Bralerio.AppServices.Exception.ErrorCollection errorCollection;
            DataRow dr;
            int counter;

            try
            {
                errorCollection = new ErrorCollection();

                #region Validation for column name, Operator

                // The first three checks form an else-if chain, so at most one of them fails. The
                // row limit is checked on its own, so up to two errors can be reported together.
                if (this.ucmbColumnNames.Value == null || this.ucmbColumnNames.Text.Trim() == "")
                {
                    errorCollection.Add(new Error(ErrorTypes.Validation, SeverityTypes.High, 0, "ColumnNames", "Invalid Column Name."));
                }
                else if (this.ucmbOperator.Value == null || this.ucmbOperator.Text.Trim() == "")
                {
                    errorCollection.Add(new Error(ErrorTypes.Validation, SeverityTypes.High, 0, "Operator", "Invalid Operator."));
                }
                else if (ucmbColumnNames.SelectedRow.Cells["ColumnsDataType"].Value.ToString().Trim() != "System.String" && 
                    ((FilterOperator)this.ucmbOperator.Value == FilterOperator.Contains || (FilterOperator)this.ucmbOperator.Value == FilterOperator.Like || (FilterOperator)this.ucmbOperator.Value == FilterOperator.ReverseLike))
                {
                    // This rejects text-matching operators on non-text columns, as a guard beside
                    // the filtered operator list.
                    errorCollection.Add(new Error(ErrorTypes.Validation, SeverityTypes.High, 0, "InvalidOperator", "Invalid Operator for the specified column."));
                }

                // Five existing rows block the sixth. This error is always added after any column
                // or operator error.
                if (filterConditionsTable.Rows.Count >= 5)
                {
                    errorCollection.Add(new Error(ErrorTypes.Validation, SeverityTypes.High, 0, "FilterSelected", "Maximum five filter criteria's can be selected."));
                }

                // Throwing sends the collected errors to the validation catch below, which skips
                // adding the row.
                if (errorCollection.Filter(ErrorTypes.Validation).Count >= 1)
                {
                    throw new Bralerio.AppServices.Exception.Exception(errorCollection);
                }

                #endregion

                //Hide the error in the group box
                errorProvider1.SetError(ugrpbxFilterConditions, "");

                // Only reached when every check passed.
                dr = filterConditionsTable.NewRow();

                // Names are taken from the selected row's cells rather than from the combo text,
                // so the hidden database name comes with the row.
                dr["ColumnName"] = ucmbColumnNames.SelectedRow.Cells["ColumnsNames"].Value.ToString().Trim();
                dr["ColumnDBName"] = ucmbColumnNames.SelectedRow.Cells["ColumnsDBNames"].Value.ToString().Trim();
                dr["OperatorName"] = this.ucmbOperator.Text.Trim();
                // Stores the byte from the operator combo's FilterValue member.
                dr["OperatorValue"] = this.ucmbOperator.Value;
                dr["DataType"] = ucmbColumnNames.SelectedRow.Cells["ColumnsDataType"].Value.ToString().Trim();

                switch (ucmbColumnNames.SelectedRow.Cells["ColumnsDataType"].Value.ToString().Trim())
                {
                    case "System.DateTime":
                        // Dates are stored as text with the month abbreviated, a different pattern
                        // from the editor's dd/MM/yyyy.
                        dr["Value"] = Convert.ToDateTime(udtpckValue.Value).ToString("dd/MMM/yyyy");
                        break;
                    case "System.String":
                        dr["Value"] = utxtValue.Text.Trim();
                        break;
                    case "System.Boolean":
                        // YES or NO is stored as text.
                        dr["Value"] = ucboYesNo.Text.Trim();
                        break;
                    default:
                        // An empty numeric editor gives 0. The number becomes text because the
                        // Value column is a string column.
                        dr["Value"] = unumValue.Value == System.DBNull.Value ? 0 : unumValue.Value;
                        break;
                }

                // Adding the row to the bound table shows it in the grid at once.
                filterConditionsTable.Rows.Add(dr);
                dr = null;
            }
            catch (Bralerio.AppServices.Exception.Exception exceptionCustom)
            {
                if (exceptionCustom.Errors.Filter(ErrorTypes.Validation).Count > 0)
                {
                    // counter counts the errors handled so far, so only the first error moves the
                    // focus.
                    counter = 0;

                    foreach (Error error in exceptionCustom.Errors.Filter(ErrorTypes.Validation))
                    {
                        switch (error.ErrorSource.Trim())
                        {
                            case "ColumnNames":
                                errorProvider1.SetError(this.ucmbColumnNames, error.ErrorMessage);

                                // Focus goes only to the control of the first error, which is
                                // always a column or operator error when there is one.
                                if (counter == 0)
                                {
                                    this.ucmbColumnNames.Focus();
                                }
                                break;
                            case "Operator":
                            case "InvalidOperator":
                                errorProvider1.SetError(this.ucmbOperator, error.ErrorMessage);

                                if (counter == 0)
                                {
                                    this.ucmbOperator.Focus();
                                }
                                break;
                            // The row-limit error sets no focus. Its icon stays on the group box
                            // until Delete or ClearErrors removes it, or a later Add passes
                            // validation.
                            case "FilterSelected":
                                errorProvider1.SetError(ugrpbxFilterConditions, error.ErrorMessage);
                                break;
                        }

                        counter++;
                    }
                }
                else
                {
                    // Exceptions from the same library that carry no validation errors are rethrown
                    // to the caller: the general handler below does not catch them.
                    throw exceptionCustom;
                }
            }
            catch (System.Exception exception)
            {
                // Any other failure is reported through ProcessError and not rethrown.
                this.ProcessError(exception, HandlerBahaviourType.None);
            }
        }

        /// <summary>
        /// Sets toBeClosed to false which will hide the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ubtnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Hide keeps the form instance and its conditions table alive for the caller to
                // read.
                toBeClosed = false;

                this.Hide();
            }
            catch (System.Exception exception)
            {
                this.ProcessError(exception, HandlerBahaviourType.None);
            }
        }

        private void ucmbOperator_ValueChangedEx(object sender, System.EventArgs e)
        {
            try
            {
                // Choosing another operator removes any operator error from the last Add.
                errorProvider1.SetError(ucmbOperator, "");
            }
            catch (System.Exception exception)
            {
                this.ProcessError(exception, HandlerBahaviourType.None);
            }
        }

        private void ubtnDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                // With no active row, Delete does nothing.
                if (ugrdFilterConditions.ActiveRow != null)
                {
                    // false deletes without asking the user to confirm.
                    ugrdFilterConditions.ActiveRow.Delete(false);
                    // Commits the deletion to filterConditionsTable.
                    ugrdFilterConditions.UpdateData();

                    // After a deletion fewer than five rows remain, so the row-limit error no
                    // longer applies.
                    errorProvider1.SetError(ugrpbxFilterConditions, "");
                }
            }
            catch (System.Exception exception)
            {
                this.ProcessError(exception, HandlerBahaviourType.None);
            }
        }

        private void ubtnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Cancel only hides the form. Rows added so far stay in the table, and ToBeClosed
                // tells the caller to ignore them.
                toBeClosed = true;
                this.Hide();
            }
            catch (System.Exception exception)
            {
                this.ProcessError(exception, HandlerBahaviourType.None);
            }
        }

        private void SearchForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {

                // Error icons are removed so none show if the form is displayed again.
                this.ClearErrors();

            }
            catch (System.Exception ex)
            {
                this.ProcessError(ex, HandlerBahaviourType.None);
            }
        }

        /// <summary>
        /// Setting an empty message removes the error icon from each of the three controls.
        /// </summary>
        private void ClearErrors()
        {
            try
            {
                errorProvider1.SetError(ugrpbxFilterConditions, "");
                errorProvider1.SetError(this.ucmbColumnNames, "");
                errorProvider1.SetError(this.ucmbOperator, "");
            }
            catch
            {
                throw;
            }
        }

        private void SearchForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                {
                    // Escape closes the form instead of hiding it, and like Cancel sets
                    // toBeClosed, so an earlier OK is not taken as confirmed.
                    toBeClosed = true;
                    this.Close();
                }
            }
            catch (System.Exception ex)
            {
                this.ProcessError(ex, HandlerBahaviourType.None);
            }
        }
    }
}
