/*
 * Drives the SearchForm filter dialog through its private controls. The constructor hands the form
 * four columns, each with a display name, a database name and a .NET type name, then shows it.
 * Tests choose a column, operator and value, press Add, and read the result from
 * FilterConditionsTable, the grid and the ErrorProvider. The last test checks how OK, Close and
 * Escape end the dialog.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Bralerio.Windows.Forms.InfragisticsExtended;
using Bralerio.Windows.Forms.VMGold;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace VMGold.Tests
{
	public class SearchFormTests : IDisposable
	{
		/// <summary>
		/// Operator names in the order the dialog offers them: the text list for string columns,
		/// the comparisons for dates and decimals.
		/// </summary>
		private static readonly string[] TextOperators = { "Equals to", "Not equals to", "Starts with", "Ends with", "Contains" };
		private static readonly string[] Comparisons = { "Equals to", "Not equals to", "Greater than", "Greater than or equals to", "Less than", "Less than or equals to" };

		private readonly SearchForm form = new SearchForm();

		public SearchFormTests()
		{
			DataTable columns = new DataTable();
			columns.Columns.Add("ColumnsNames");
			columns.Columns.Add("ColumnsDBNames");
			columns.Columns.Add("ColumnsDataType");
			columns.Rows.Add("Name", "cust_name", "System.String");
			columns.Rows.Add("Joined", "joined_on", "System.DateTime");
			columns.Rows.Add("Balance", "balance", "System.Decimal");
			columns.Rows.Add("Active", "is_active", "System.Boolean");
			form.ColumnNamesTable = columns;
			form.Show();
			Ui.Pump();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private UltraComboEx ColumnNames { get { return Ui.Control<UltraComboEx>(form, "ucmbColumnNames"); } }
		private UltraComboEx Operators { get { return Ui.Control<UltraComboEx>(form, "ucmbOperator"); } }
		private ErrorProvider Errors { get { return Ui.Control<ErrorProvider>(form, "errorProvider1"); } }

		private void Click(string button)
		{
			Ui.Control<UltraButton>(form, button).PerformClick();
			Ui.Pump();
		}

		/// <summary>
		/// Leaves the operator as the column change chose it, which for Name is Contains.
		/// </summary>
		private void Add(string column, string text)
		{
			ColumnNames.Value = column;
			Ui.Control<UltraTextBoxEx>(form, "utxtValue").Text = text;
			Click("ubtnAdd");
		}

		[Fact]
		public void Load_lists_the_columns_and_each_types_operators_and_editor()
		{
			Assert.Equal("Name", ColumnNames.Text);
			Assert.Equal(4, ((DataTable)ColumnNames.DataSource).Rows.Count);
			var types = new[]
			{
				new { Column = "Joined", Operators = Comparisons, Default = "Equals to", Editor = "udtpckValue" },
				new { Column = "Balance", Operators = Comparisons, Default = "Equals to", Editor = "unumValue" },
				new { Column = "Active", Operators = new[] { "Equals to" }, Default = "Equals to", Editor = "ucboYesNo" },
				new { Column = "Name", Operators = TextOperators, Default = "Contains", Editor = "utxtValue" },
			};
			foreach (var type in types)
			{
				// Changing the column swaps the operator list and picks its default, and leaves
				// exactly one value editor visible.
				ColumnNames.Value = type.Column;
				Assert.Equal(type.Operators, ((DataView)Operators.DataSource).Cast<DataRowView>().Select(row => (string)row["FilterName"]));
				Assert.Equal(type.Default, Operators.Text);
				foreach (string editor in new[] { "udtpckValue", "unumValue", "ucboYesNo", "utxtValue" })
				{
					Assert.Equal(editor == type.Editor, Ui.Control<Control>(form, editor).Visible);
				}
			}
		}

		[Fact]
		public void Add_puts_a_condition_of_each_type_in_the_table_and_the_grid()
		{
			// Row fields are display name, database name, operator name, operator code, type name
			// and value; here the spaces are trimmed and Contains has code 8.
			Add("Name", "  smith ");
			ColumnNames.Value = "Joined";
			// Operators take byte codes; 2 is Greater than, and the date is stored as 05/Mar/2024.
			Operators.Value = (byte)2;
			Ui.Control<UltraDateTimeEditorEx>(form, "udtpckValue").Value = new DateTime(2024, 3, 5);
			Click("ubtnAdd");
			ColumnNames.Value = "Balance";
			// An empty numeric editor adds a value of 0, and switching to Balance reset the
			// operator to Equals to, code 0.
			Ui.Control<UltraNumericEditorEx>(form, "unumValue").Value = DBNull.Value;
			Click("ubtnAdd");
			Ui.Control<UltraNumericEditorEx>(form, "unumValue").Text = "12.5";
			Click("ubtnAdd");
			ColumnNames.Value = "Active";
			// The yes/no editor's starting choice is stored as YES.
			Click("ubtnAdd");
			ColumnNames.Value = "Name";
			UltraTextBoxEx text = Ui.Control<UltraTextBoxEx>(form, "utxtValue");
			text.Text = "";
			// Typed as key presses, the hyphen and the digit are refused; this text is never
			// added, so the table keeps five rows.
			Ui.TypeKeys(form, text, "Jo-2 Ann");
			Assert.Equal("Jo Ann", text.Text);

			Assert.Equal(new[]
			{
				"Name|cust_name|Contains|8|System.String|smith",
				"Joined|joined_on|Greater than|2|System.DateTime|05/Mar/2024",
				"Balance|balance|Equals to|0|System.Decimal|0",
				"Balance|balance|Equals to|0|System.Decimal|12.5",
				"Active|is_active|Equals to|0|System.Boolean|YES",
			}, form.FilterConditionsTable.Rows.Cast<DataRow>().Select(row => string.Join("|", row.ItemArray)));
			DataGridView grid = Ui.Control<UltraGrid>(form, "ugrdFilterConditions").Controls.OfType<DataGridView>().Single();
			Assert.Equal(5, grid.Rows.Count);
			Assert.Equal(new[] { "Column Name", "Operator", "Value" }, grid.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).Select(column => column.HeaderText));
			Assert.True(grid.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).All(column => column.ReadOnly));
		}

		[Fact]
		public void Each_mistake_adds_nothing_and_sets_its_error()
		{
			// Each failed Add puts its message on the control at fault and adds no row, as the
			// count below confirms.
			ColumnNames.Value = null;
			Click("ubtnAdd");
			Assert.Equal("Invalid Column Name.", Errors.GetError(ColumnNames));

			ColumnNames.Value = "Name";
			Operators.Value = null;
			Click("ubtnAdd");
			Assert.Equal("Invalid Operator.", Errors.GetError(Operators));

			ColumnNames.Value = "Joined";
			// Code 8, Contains, is a text operator, so a date column rejects it.
			Operators.Value = (byte)8;
			Click("ubtnAdd");
			Assert.Equal("Invalid Operator for the specified column.", Errors.GetError(Operators));
			Assert.Equal(0, form.FilterConditionsTable.Rows.Count);

			// Six Adds keep only five rows; the sixth sets the limit message on the conditions
			// group box.
			for (int condition = 1; condition <= 6; condition++) Add("Name", "n" + condition);
			Assert.Equal(5, form.FilterConditionsTable.Rows.Count);
			Assert.Equal("Maximum five filter criteria's can be selected.", Errors.GetError(Ui.Control<UltraGroupBox>(form, "ugrpbxFilterConditions")));
		}

		[Fact]
		public void Delete_criteria_removes_the_active_condition_without_a_prompt()
		{
			Add("Name", "first");
			Add("Name", "second");
			DataGridView grid = Ui.Control<UltraGrid>(form, "ugrdFilterConditions").Controls.OfType<DataGridView>().Single();
			// Clicking row 1 makes it the active condition; Delete removes it at once, and Answer
			// gives null because no message box opened.
			Ui.Click(grid, 1, "Value");

			Assert.Null(Ui.Answer("OK", () => Click("ubtnDelete")));
			Assert.Equal(new[] { "first" }, form.FilterConditionsTable.Rows.Cast<DataRow>().Select(row => (string)row["Value"]));
		}

		[Fact]
		public void Ok_and_cancel_hide_the_dialog_and_escape_closes_it()
		{
			Add("Name", "kept");
			// OK hides the form without marking it to be closed, and the conditions survive a
			// second Show.
			Click("ubtnOK");
			Assert.False(form.Visible);
			Assert.False(form.ToBeClosed);

			form.Show();
			Ui.Pump();
			Assert.Equal(1, form.FilterConditionsTable.Rows.Count);
			// Close also hides the form, but sets ToBeClosed.
			Click("ubtnClose");
			Assert.False(form.Visible);
			Assert.True(form.ToBeClosed);

			form.Show();
			// Escape, unlike the buttons, disposes the form.
			Ui.PressKey(form, "Escape");
			Assert.True(form.IsDisposed);
		}
	}
}
