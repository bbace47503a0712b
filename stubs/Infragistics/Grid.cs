// Replacement for the Infragistics control suite: the grid and the multi-column combo, built on
// System.Windows.Forms.DataGridView, with only the members that the dialogs call.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
	public enum AllowAddNew { Default, No }
	public enum AllowColMoving { Default, NotAllowed }
	public enum HeaderClickAction { Default, SortSingle, ExtendSelect }
	public enum RowSelectorHeaderStyle { Default, ExtendFirstColumn }
	public enum RowSelectorNumberStyle { None, RowNumber }
	public enum RowSizing { Default, AutoFixed, Free }
	public enum SelectType { Default, None, Single, Extended }
	public enum SupportDataErrorInfo { None, RowsAndCells }
	public enum TipStyle { Default, Show }
	public enum ScrollBounds { Default, ScrollToFill }
	public enum ScrollStyle { Default, Immediate }
	public enum Activation { AllowEdit, ActivateOnly, Disabled }
	public enum FilterUIType { Default, FilterRow }
	public enum UltraComboStyle { DropDown, DropDownList }

	public delegate void CellEventHandler(object sender, CellEventArgs e);

	public class CellEventArgs : EventArgs
	{
		public CellEventArgs(UltraGridCell cell)
		{
			Cell = cell;
		}

		public UltraGridCell Cell { get; private set; }
	}

	#region Layout

	/// <summary>
	/// The grid's settings. Those with a DataGridView counterpart take effect when set; the rest
	/// are kept as they are set.
	/// </summary>
	public class UltraGridLayout
	{
		private readonly UltraGridBase owner;
		private AutoFitStyle autoFitStyle;

		internal UltraGridLayout(UltraGridBase owner)
		{
			this.owner = owner;
			Override = new UltraGridOverride(owner);
			Bands = new UltraGridBand[] { new UltraGridBand(owner) };
		}

		public AutoFitStyle AutoFitStyle { get { return autoFitStyle; } set { autoFitStyle = value; owner.ApplyLayout(); } }
		public Appearance CaptionAppearance { get; set; }
		public DefaultableBoolean CaptionVisible { get; set; }
		public int MaxColScrollRegions { get; set; }
		public int MaxRowScrollRegions { get; set; }
		public UltraGridOverride Override { get; private set; }
		public ScrollBounds ScrollBounds { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public UltraGridBand[] Bands { get; private set; }
	}

	public class UltraGridOverride
	{
		private readonly UltraGridBase owner;
		private DefaultableBoolean allowUpdate, rowSelectors, allowRowFiltering;
		private FilterUIType filterUIType;
		private Appearance headerAppearance;

		internal UltraGridOverride(UltraGridBase owner)
		{
			this.owner = owner;
		}

		public AllowAddNew AllowAddNew { get; set; }
		public AllowColMoving AllowColMoving { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
		public Appearance FixedHeaderAppearance { get; set; }
		public Appearance FixedRowAppearance { get; set; }
		public HeaderClickAction HeaderClickAction { get; set; }
		public Appearance RowSelectorHeaderAppearance { get; set; }
		public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
		public RowSelectorNumberStyle RowSelectorNumberStyle { get; set; }
		public int RowSelectorWidth { get; set; }
		public RowSizing RowSizing { get; set; }
		public int RowSizingAutoMaxLines { get; set; }
		public SelectType SelectTypeCell { get; set; }
		public SelectType SelectTypeCol { get; set; }
		public SelectType SelectTypeRow { get; set; }
		public SupportDataErrorInfo SupportDataErrorInfo { get; set; }
		public TipStyle TipStyleScroll { get; set; }

		public Appearance HeaderAppearance { get { return headerAppearance; } set { headerAppearance = value; owner.ApplyLayout(); } }
		public DefaultableBoolean AllowUpdate { get { return allowUpdate; } set { allowUpdate = value; owner.ApplyLayout(); } }
		public DefaultableBoolean RowSelectors { get { return rowSelectors; } set { rowSelectors = value; owner.ApplyLayout(); } }
		public DefaultableBoolean AllowRowFiltering { get { return allowRowFiltering; } set { allowRowFiltering = value; owner.ApplyLayout(); } }
		public FilterUIType FilterUIType { get { return filterUIType; } set { filterUIType = value; owner.ApplyLayout(); } }
	}

	public class UltraGridBand
	{
		private readonly UltraGridBase owner;
		private bool colHeadersVisible = true;

		internal UltraGridBand(UltraGridBase owner)
		{
			this.owner = owner;
			Columns = new ColumnsCollection();
			Override = new UltraGridOverride(owner);
		}

		public ColumnsCollection Columns { get; private set; }
		public UltraGridOverride Override { get; private set; }
		public bool ColHeadersVisible { get { return colHeadersVisible; } set { colHeadersVisible = value; owner.ApplyLayout(); } }
	}

	public class ColumnsCollection : KeyedCollection<string, UltraGridColumn>
	{
		protected override string GetKeyForItem(UltraGridColumn column)
		{
			return column.Key;
		}
	}

	public class UltraGridColumn
	{
		private readonly UltraGridBase owner;
		private int width = 100;
		private bool hidden;
		private Activation cellActivation;

		internal UltraGridColumn(UltraGridBase owner, string key)
		{
			this.owner = owner;
			Key = key;
			Header = new ColumnHeader(owner, key);
		}

		public string Key { get; private set; }
		public ColumnHeader Header { get; private set; }
		public int Width { get { return width; } set { width = value; owner.ApplyLayout(); } }
		public bool Hidden { get { return hidden; } set { hidden = value; owner.ApplyLayout(); } }
		public Activation CellActivation { get { return cellActivation; } set { cellActivation = value; owner.ApplyLayout(); } }
	}

	public class ColumnHeader
	{
		private readonly UltraGridBase owner;
		private string caption;

		internal ColumnHeader(UltraGridBase owner, string caption)
		{
			this.owner = owner;
			this.caption = caption;
		}

		public string Caption { get { return caption; } set { caption = value; owner.ApplyLayout(); } }
	}

	#endregion

	#region Rows and cells

	/// <summary>A row of the bound view, by its position in it.</summary>
	public class UltraGridRow
	{
		internal UltraGridRow(UltraGridBase owner, int listIndex)
		{
			Owner = owner;
			ListIndex = listIndex;
			Cells = new CellsCollection(this);
		}

		internal UltraGridBase Owner { get; private set; }
		internal DataRowView RowView { get { return Owner.List[ListIndex]; } }
		public int ListIndex { get; private set; }
		public CellsCollection Cells { get; private set; }

		/// <summary>Deletes the row's DataRow; the grid never asks first.</summary>
		public void Delete(bool displayPrompt)
		{
			RowView.Row.Delete();
		}
	}

	public class CellsCollection
	{
		private readonly UltraGridRow row;

		internal CellsCollection(UltraGridRow row)
		{
			this.row = row;
		}

		public UltraGridCell this[string key]
		{
			get { return new UltraGridCell(row, row.Owner.DisplayLayout.Bands[0].Columns[key]); }
		}
	}

	public class UltraGridCell
	{
		private readonly bool editing;
		private readonly object editedValue;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			Row = row;
			Column = column;
		}

		/// <summary>The cell while its editor holds a value that is not yet committed.</summary>
		internal UltraGridCell(UltraGridRow row, UltraGridColumn column, object editedValue) : this(row, column)
		{
			editing = true;
			this.editedValue = editedValue;
		}

		public UltraGridRow Row { get; private set; }
		public UltraGridColumn Column { get; private set; }

		/// <summary>The committed value: while the cell is edited, still the one before the edit.</summary>
		public object Value
		{
			get { return Row.RowView[Column.Key]; }
			set { Row.RowView.Row[Column.Key] = value; }
		}

		/// <summary>The cell's text: while the cell is edited, the editor's.</summary>
		public string Text
		{
			get { return Convert.ToString(editing ? editedValue : Value); }
		}
	}

	public class RowsCollection
	{
		private readonly UltraGrid grid;

		internal RowsCollection(UltraGrid grid)
		{
			this.grid = grid;
		}

		/// <summary>The data rows of the bound view, filtered out or not.</summary>
		public int Count { get { return grid.List == null ? 0 : grid.List.Count; } }

		public UltraGridRow[] GetFilteredInNonGroupByRows()
		{
			List<UltraGridRow> rows = new List<UltraGridRow>();
			for (int index = 0; index < Count; index++)
			{
				if (grid.PassesFilter(index)) rows.Add(new UltraGridRow(grid, index));
			}
			return rows.ToArray();
		}
	}

	#endregion

	/// <summary>
	/// Binds a DataTable or DataView to a DataGridView with a column per data column, a check box
	/// column for a Boolean, and applies the layout to it.
	/// </summary>
	public abstract class UltraGridBase : Control, ISupportInitialize
	{
		protected readonly DataGridView grid = new DataGridView();
		private object dataSource;

		protected UltraGridBase()
		{
			DisplayLayout = new UltraGridLayout(this);
			grid.AutoGenerateColumns = false;
			grid.AllowUserToAddRows = false;
			grid.BindingContext = new BindingContext();
		}

		public UltraGridLayout DisplayLayout { get; private set; }
		internal DataView List { get; private set; }

		public object DataSource
		{
			get { return dataSource; }
			set
			{
				dataSource = value;
				Bind();
			}
		}

		/// <summary>
		/// Builds the band's columns from the source; a column that was there before keeps its
		/// settings.
		/// </summary>
		protected virtual void Bind()
		{
			ColumnsCollection columns = DisplayLayout.Bands[0].Columns;
			List<UltraGridColumn> bound = new List<UltraGridColumn>();
			List = dataSource == null ? null : (DataView)ListBindingHelper.GetList(dataSource);
			grid.DataSource = null;
			grid.Columns.Clear();
			if (List != null)
			{
				foreach (DataColumn dataColumn in List.Table.Columns)
				{
					DataGridViewColumn gridColumn = dataColumn.DataType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
					gridColumn.Name = gridColumn.DataPropertyName = dataColumn.ColumnName;
					grid.Columns.Add(gridColumn);
					bound.Add(columns.Contains(dataColumn.ColumnName) ? columns[dataColumn.ColumnName] : new UltraGridColumn(this, dataColumn.ColumnName));
				}
			}
			columns.Clear();
			foreach (UltraGridColumn column in bound) columns.Add(column);
			grid.DataSource = List;
			ApplyLayout();
		}

		internal virtual void ApplyLayout()
		{
			UltraGridLayout layout = DisplayLayout;
			if (layout == null) return;
			UltraGridBand band = layout.Bands[0];
			DefaultableBoolean allowUpdate = band.Override.AllowUpdate != DefaultableBoolean.Default ? band.Override.AllowUpdate : layout.Override.AllowUpdate;
			DataGridViewColumn last = null;
			foreach (UltraGridColumn column in band.Columns)
			{
				DataGridViewColumn gridColumn = grid.Columns[column.Key];
				if (gridColumn == null) continue;
				gridColumn.HeaderText = column.Header.Caption;
				gridColumn.Visible = !column.Hidden;
				bool editable = column.CellActivation == Activation.AllowEdit && allowUpdate != DefaultableBoolean.False;
				gridColumn.ReadOnly = !editable || gridColumn is DataGridViewCheckBoxColumn;
				gridColumn.Tag = editable;
				gridColumn.AutoSizeMode = layout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet;
				gridColumn.FillWeight = column.Width;
				gridColumn.Width = column.Width;
				if (gridColumn.Visible) last = gridColumn;
			}
			if (last != null && layout.AutoFitStyle == AutoFitStyle.ExtendLastColumn) last.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			grid.ColumnHeadersVisible = band.ColHeadersVisible;
			grid.RowHeadersVisible = layout.Override.RowSelectors != DefaultableBoolean.False;
			grid.RowHeadersWidth = Math.Max(4, layout.Override.RowSelectorWidth);
			if (layout.Override.HeaderAppearance != null) grid.ColumnHeadersDefaultCellStyle.Font = layout.Override.HeaderAppearance.FontData.Apply(Font);
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>
	/// The grid: the DataGridView, with a filter row of text boxes under the column headers.
	/// CellChange is raised while a cell is edited, with the editor's value in the cell's Text,
	/// and AfterCellUpdate once the value is committed.
	/// </summary>
	public class UltraGrid : UltraGridBase
	{
		private const int FilterRowHeight = 22;
		private readonly Dictionary<string, TextBox> filters = new Dictionary<string, TextBox>();
		private readonly int headerHeight;
		private bool filtering;

		public UltraGrid()
		{
			headerHeight = grid.ColumnHeadersHeight;
			grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			grid.Dock = DockStyle.Fill;
			Controls.Add(grid);
			grid.EditingControlShowing += delegate(object sender, DataGridViewEditingControlShowingEventArgs e)
			{
				e.Control.TextChanged -= EditingControl_TextChanged;
				e.Control.TextChanged += EditingControl_TextChanged;
			};
			grid.CellClick += delegate(object sender, DataGridViewCellEventArgs e)
			{
				// The grid ticks its check boxes itself: the DataGridView's own miss the click that
				// ends another cell's edit under Mono. Each tick is raised, then committed.
				DataGridViewCell cell = e.RowIndex < 0 ? null : grid[e.ColumnIndex, e.RowIndex];
				if (!(cell is DataGridViewCheckBoxCell) || !true.Equals(cell.OwningColumn.Tag)) return;
				bool ticked = !true.Equals(cell.Value);
				RaiseCellEvent(CellChange, cell, true, ticked);
				List[e.RowIndex].Row[cell.OwningColumn.Name] = ticked;
				RaiseCellEvent(AfterCellUpdate, cell, false, null);
			};
			grid.CellValueChanged += delegate(object sender, DataGridViewCellEventArgs e)
			{
				if (e.RowIndex >= 0) RaiseCellEvent(AfterCellUpdate, grid[e.ColumnIndex, e.RowIndex], false, null);
			};
			grid.CellFormatting += delegate(object sender, DataGridViewCellFormattingEventArgs e)
			{
				if (e.RowIndex >= 0 && e.RowIndex < List.Count) grid[e.ColumnIndex, e.RowIndex].ErrorText = List[e.RowIndex].Row.GetColumnError(grid.Columns[e.ColumnIndex].Name);
			};
			grid.CellPainting += delegate(object sender, DataGridViewCellPaintingEventArgs e)
			{
				// With the filter row, a caption keeps to the header's upper part.
				if (!filtering || e.RowIndex != -1 || e.ColumnIndex < 0) return;
				e.PaintBackground(e.CellBounds, false);
				Rectangle caption = new Rectangle(e.CellBounds.X + 2, e.CellBounds.Y, e.CellBounds.Width - 4, headerHeight);
				TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, caption, e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
				e.Handled = true;
			};
			grid.DataBindingComplete += delegate { ApplyFilter(); };
			grid.ColumnWidthChanged += delegate { LayoutFilterRow(); };
			grid.Scroll += delegate { LayoutFilterRow(); };
		}

		public event CellEventHandler CellChange;
		public event CellEventHandler AfterCellUpdate;

		public RowsCollection Rows { get { return new RowsCollection(this); } }
		public UltraGridRow ActiveRow { get { return grid.CurrentRow == null ? null : new UltraGridRow(this, grid.CurrentRow.Index); } }

		/// <summary>Commits the cell being edited and the row's pending edit to the bound table.</summary>
		public void UpdateData()
		{
			grid.EndEdit();
			if (List != null) grid.BindingContext[List].EndCurrentEdit();
		}

		public void DataBind()
		{
			Bind();
		}

		private void EditingControl_TextChanged(object sender, EventArgs e)
		{
			if (grid.IsCurrentCellInEditMode) RaiseCellEvent(CellChange, grid.CurrentCell, true, ((Control)sender).Text);
		}

		private void RaiseCellEvent(CellEventHandler handler, DataGridViewCell gridCell, bool editing, object editedValue)
		{
			if (handler == null) return;
			UltraGridRow row = new UltraGridRow(this, gridCell.RowIndex);
			UltraGridColumn column = DisplayLayout.Bands[0].Columns[gridCell.OwningColumn.Name];
			handler(this, new CellEventArgs(editing ? new UltraGridCell(row, column, editedValue) : new UltraGridCell(row, column)));
			grid.Invalidate();
		}

		#region Filter row

		internal override void ApplyLayout()
		{
			base.ApplyLayout();
			filtering = DisplayLayout.Override.AllowRowFiltering == DefaultableBoolean.True && DisplayLayout.Override.FilterUIType == FilterUIType.FilterRow;
			grid.ColumnHeadersHeight = filtering ? headerHeight + FilterRowHeight : headerHeight;
			LayoutFilterRow();
		}

		/// <summary>Puts a filter box in the lower part of each visible column's header.</summary>
		private void LayoutFilterRow()
		{
			// A box is shown or hidden only when that changes: Mono is slow to map and unmap windows.
			foreach (KeyValuePair<string, TextBox> filter in filters)
			{
				if (!filtering || !grid.Columns.Contains(filter.Key) || !grid.Columns[filter.Key].Visible) filter.Value.Visible = false;
			}
			if (!filtering) return;
			foreach (DataGridViewColumn column in grid.Columns)
			{
				if (!column.Visible) continue;
				TextBox box;
				if (!filters.TryGetValue(column.Name, out box))
				{
					box = new TextBox();
					box.TextChanged += delegate { ApplyFilter(); };
					filters.Add(column.Name, box);
					grid.Controls.Add(box);
				}
				// Mono can keep a scrolling offset that its painting ignores, so each box takes the
				// place where its column is drawn.
				Rectangle shown = grid.GetColumnDisplayRectangle(column.Index, false);
				box.SetBounds(shown.X, headerHeight, shown.Width, FilterRowHeight);
				box.Visible = shown.Width > 0;
			}
		}

		/// <summary>A row passes when each filled-in filter box starts its cell's text.</summary>
		internal bool PassesFilter(int listIndex)
		{
			if (!filtering) return true;
			foreach (KeyValuePair<string, TextBox> filter in filters)
			{
				if (filter.Value.Text.Length > 0 && List.Table.Columns.Contains(filter.Key)
					&& !Convert.ToString(List[listIndex][filter.Key]).StartsWith(filter.Value.Text, StringComparison.CurrentCultureIgnoreCase))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Hides the rows that don't pass. The row at the binding position can't be hidden, so the
		/// position moves to the first row that passes, and with none the grid shows no rows.
		/// </summary>
		private void ApplyFilter()
		{
			if (List == null) return;
			int first = 0;
			while (first < List.Count && !PassesFilter(first)) first++;
			bool hideAll = List.Count > 0 && first == List.Count;
			if (hideAll || grid.DataSource == null)
			{
				// Binding again raises DataBindingComplete, which filters again.
				grid.DataSource = hideAll ? null : List;
				return;
			}
			CurrencyManager manager = (CurrencyManager)grid.BindingContext[List];
			if (manager.Position >= 0 && !PassesFilter(manager.Position)) manager.Position = first;
			foreach (DataGridViewRow row in grid.Rows)
			{
				row.Visible = PassesFilter(row.Index);
			}
		}

		#endregion
	}

	/// <summary>
	/// A text box with a drop-down list of the bound rows. With no DisplayMember or ValueMember it
	/// shows and takes the first column. Value selects the row whose value column equals it and is
	/// kept, listed or not, until the source is bound again without it.
	/// </summary>
	public class UltraCombo : UltraGridBase
	{
		private readonly TextBox textBox = new TextBox();
		private readonly ToolStripDropDown dropDown = new ToolStripDropDown();
		private readonly ToolStripControlHost host;
		private Appearance appearance;
		private string displayMember = "", valueMember = "";
		private object value;

		public UltraCombo()
		{
			Button button = new Button();
			button.Text = "v";
			button.Dock = DockStyle.Right;
			button.Width = 18;
			button.TabStop = false;
			textBox.Dock = DockStyle.Fill;
			Controls.Add(textBox);
			Controls.Add(button);
			grid.ReadOnly = true;
			grid.ScrollBars = ScrollBars.Vertical;
			grid.RowHeadersVisible = false;
			grid.MultiSelect = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			host = new ToolStripControlHost(grid);
			host.AutoSize = false;
			dropDown.Padding = Padding.Empty;
			dropDown.Items.Add(host);
			button.Click += delegate { ShowDropDown(); };
			grid.CellClick += delegate(object sender, DataGridViewCellEventArgs e)
			{
				if (e.RowIndex < 0) return;
				Value = List[e.RowIndex][ValueColumn];
				dropDown.Close();
			};
			textBox.Leave += delegate { CommitText(); };
			textBox.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Enter) CommitText();
				if (e.KeyCode == Keys.Down && e.Alt) ShowDropDown();
			};
		}

		public event EventHandler ValueChanged;

		public Appearance Appearance { get { return appearance; } set { appearance = value; value.ApplyTo(this); } }
		public DefaultableBoolean AllowNull { get; set; }
		public CharacterCasing CharacterCasing { get { return textBox.CharacterCasing; } set { textBox.CharacterCasing = value; } }
		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
		public bool LimitToList { get; set; }
		public string NullText { get; set; }
		public UltraComboStyle DropDownStyle { get { return textBox.ReadOnly ? UltraComboStyle.DropDownList : UltraComboStyle.DropDown; } set { textBox.ReadOnly = value == UltraComboStyle.DropDownList; } }
		public string DisplayMember { get { return displayMember; } set { displayMember = value ?? ""; ShowValue(); } }
		public string ValueMember { get { return valueMember; } set { valueMember = value ?? ""; ShowValue(); } }

		public object Value
		{
			get { return value; }
			set
			{
				if (Equals(this.value, value))
				{
					ShowValue();
					return;
				}
				this.value = value;
				ShowValue();
				OnValueChanged(EventArgs.Empty);
			}
		}

		public UltraGridRow SelectedRow
		{
			get
			{
				int index = IndexOf(value);
				return index < 0 ? null : new UltraGridRow(this, index);
			}
		}

		/// <summary>The selected row's display text; a value that is not listed shows as itself.</summary>
		public override string Text
		{
			get
			{
				UltraGridRow row = SelectedRow;
				return row == null ? Convert.ToString(value) : Convert.ToString(row.RowView[DisplayColumn]);
			}
			set { base.Text = value; }
		}

		private string DisplayColumn { get { return displayMember.Length > 0 ? displayMember : List.Table.Columns[0].ColumnName; } }
		private string ValueColumn { get { return valueMember.Length > 0 ? valueMember : List.Table.Columns[0].ColumnName; } }

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (ValueChanged != null) ValueChanged(this, e);
		}

		/// <summary>The drop-down is no child of the combo, so the combo disposes it and its list.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) dropDown.Dispose();
			base.Dispose(disposing);
		}

		protected override void Bind()
		{
			base.Bind();
			if (value != null && IndexOf(value) < 0) Value = null;
			else ShowValue();
		}

		private int IndexOf(object item)
		{
			if (item == null || List == null || List.Table.Columns.Count == 0) return -1;
			for (int index = 0; index < List.Count; index++)
			{
				if (Equals(List[index][ValueColumn], item)) return index;
			}
			return -1;
		}

		private void ShowValue()
		{
			textBox.Text = List == null ? "" : Text;
		}

		/// <summary>Takes typed text: empty clears the value, a listed display text selects its row.</summary>
		private void CommitText()
		{
			string text = textBox.Text.Trim();
			if (List == null || text == Text) return;
			if (text.Length == 0 && AllowNull != DefaultableBoolean.False)
			{
				Value = null;
				return;
			}
			for (int index = 0; index < List.Count; index++)
			{
				if (string.Equals(Convert.ToString(List[index][DisplayColumn]), text, StringComparison.CurrentCultureIgnoreCase))
				{
					Value = List[index][ValueColumn];
					return;
				}
			}
			ShowValue();
		}

		private void ShowDropDown()
		{
			int width = 2;
			foreach (DataGridViewColumn column in grid.Columns)
			{
				if (column.Visible) width += column.Width;
			}
			int rows = List == null ? 0 : Math.Min(List.Count, 8);
			if (List != null && List.Count > rows) width += SystemInformation.VerticalScrollBarWidth;
			int rowHeight = grid.Rows.Count > 0 ? grid.Rows[0].Height : grid.RowTemplate.Height;
			host.Size = new Size(Math.Max(Width, width + 4), (grid.ColumnHeadersVisible ? grid.ColumnHeadersHeight : 0) + rows * rowHeight + 4);
			dropDown.Show(this, 0, Height);
			grid.Focus();
		}
	}
}
