/*
 * Drives the GetMailID dialog as a user would and checks what it lists and hands back. The
 * constructor runs once per test, so each test gets reseeded rows and a new form. Every test
 * passes group IDs through SelectedCustomers and calls GetMaildata. All but one then show the form
 * and read the DataGridView inside the grid, pressing buttons through Ui.Answer, which also gives
 * the text of any message box.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Bralerio.Shared.DataAccess;
using Bralerio.Windows.Forms.VMGold;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace VMGold.Tests
{
	public class GetMailIDTests : IDisposable
	{
		private const string ClosePrompt = "Are you sure you want to close this window ?";

		private readonly GetMailID form;

		public GetMailIDTests()
		{
			// Every test starts from the same rows: G3 holds Ann and Bob, G5 holds Dee, and G7
			// holds Ann and Cy, so Ann appears under two groups.
			Database.Reset();
			form = new GetMailID(new DataLib(Database.ConnectionString));
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private DataGridView Grid { get { return Ui.Control<UltraGrid>(form, "ugrdGrouMailDeta").Controls.OfType<DataGridView>().Single(); } }
		private UltraCheckEditor SelectAll { get { return Ui.Control<UltraCheckEditor>(form, "uchkSelectAllMail"); } }

		/// <summary>
		/// Builds the single GrouID column the form reads, keeping the given order and repeats; no
		/// IDs gives an empty view.
		/// </summary>
		private static DataView Groups(params int[] groupIDs)
		{
			DataTable groups = new DataTable();
			groups.Columns.Add("GrouID", typeof(int));
			foreach (int groupID in groupIDs) groups.Rows.Add(groupID);
			return groups.DefaultView;
		}

		/// <summary>
		/// GetMaildata runs before Show and gives the number of member rows loaded; pumping
		/// afterwards lets the form load before the grid is read.
		/// </summary>
		private int Show(params int[] groupIDs)
		{
			form.SelectedCustomers = Groups(groupIDs);
			int count = form.GetMaildata();
			form.Show();
			Ui.Pump();
			return count;
		}

		/// <summary>The rows the grid shows, as group code, member name and tick.</summary>
		private string[] Shown()
		{
			// Hidden rows are skipped, so the result follows the filter row and the show-valid
			// box.
			return Grid.Rows.Cast<DataGridViewRow>().Where(row => row.Visible)
				.Select(row => row.Cells["Group Code"].Value + " " + row.Cells["ShorName1"].Value + " " + row.Cells["chkbox"].Value).ToArray();
		}

		private string Press(string button, string answer)
		{
			return Ui.Answer(answer, () => Ui.Control<UltraButton>(form, button).PerformClick());
		}

		[Fact]
		public void GetMaildata_lists_the_selected_groups_members_in_the_grids_layout()
		{
			// Groups 7, 3, 7 give 4 rows, not 6, because the repeated 7 adds no copies; rows come
			// out by group code, then name.
			Assert.Equal(4, Show(7, 3, 7));
			Assert.Equal(new[] { "G3 Ann False", "G3 Bob False", "G7 Ann False", "G7 Cy False" }, Shown());
			DataGridViewColumn[] visible = Grid.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).ToArray();
			Assert.Equal(new[] { "", "Group Code", "Group Name", "Member Name", "Mail To", "CC To" }, visible.Select(column => column.HeaderText));
			Assert.Equal(new[] { "Group Code", "GrouName", "ShorName1" }, visible.Where(column => column.ReadOnly && !(column is DataGridViewCheckBoxColumn)).Select(column => column.Name));

			// No groups loads every membership, 2 + 1 + 2 = 5 rows.
			form.SelectedCustomers = Groups();
			Assert.Equal(5, form.GetMaildata());
		}

		[Fact]
		public void GetMaildata_for_the_folio_ledger_drops_repeated_groups()
		{
			form.SelectedCustomers = Groups(7, 3, 7);
			Assert.Equal(4, form.GetMaildata(true));
		}

		[Fact]
		public void Select_all_ticks_the_rows_the_filter_row_lets_through()
		{
			Show();
			// Only the exact TextBox type counts, ordered left to right like the columns; g7 lets
			// the G7 rows through whatever the case.
			TextBox[] filters = Grid.Controls.Cast<Control>().Where(control => control.GetType() == typeof(TextBox)).Cast<TextBox>().OrderBy(box => box.Left).ToArray();
			filters[1].Text = "g7";
			// Ticking select all ticks only the rows the filter leaves shown, so the G3 and G5
			// rows stay unticked once the filter is cleared.
			SelectAll.Checked = true;
			Assert.Equal("Deselect All", SelectAll.Text);
			filters[1].Text = "";
			Assert.Equal(new[] { "G3 Ann False", "G3 Bob False", "G5 Dee False", "G7 Ann True", "G7 Cy True" }, Shown());

			SelectAll.Checked = false;
			Assert.Equal("Select All", SelectAll.Text);
			Assert.DoesNotContain(Shown(), row => row.EndsWith("True"));
		}

		[Fact]
		public void Show_valid_lists_only_the_rows_with_an_address()
		{
			Show();
			CheckBox showValid = Ui.Control<UltraCheckEditor>(form, "uchkShowValidCustomers");
			showValid.Checked = true;
			// Bob has neither a Mail To nor a CC address, so he is hidden; Cy stays because a CC
			// address alone is enough.
			Assert.Equal(new[] { "G3 Ann False", "G5 Dee False", "G7 Ann False", "G7 Cy False" }, Shown());
			showValid.Checked = false;
			Assert.Equal(5, Shown().Length);
		}

		[Fact]
		public void Typed_addresses_are_checked_and_unticking_clears_the_mail_to_error_until_ticked_again()
		{
			Show();
			Ui.Type(Grid, 1, "MailTo", "bob@");
			Assert.Equal("Invalid E-MailID", ErrorOf(1, "MailTo"));
			Ui.Type(Grid, 1, "MailTo", "bob@x.com");
			Assert.Equal("", ErrorOf(1, "MailTo"));
			Ui.Type(Grid, 1, "CCTo", "nobody");
			Ui.Click(Grid, 1, "chkbox");
			Assert.Equal("Invalid E-MailID", ErrorOf(1, "CCTo"));

			Ui.Type(Grid, 1, "MailTo", "bob@");
			// This click unticks Bob, which drops his Mail To error while the CC error stays.
			Ui.Click(Grid, 1, "chkbox");
			Assert.Equal(new[] { "G3 Bob False" }, Shown().Where(row => row.Contains("Bob")));
			Assert.Equal("", ErrorOf(1, "MailTo"));
			Assert.Equal("Invalid E-MailID", ErrorOf(1, "CCTo"));

			Ui.Click(Grid, 1, "chkbox");
			Assert.Equal("Invalid E-MailID", ErrorOf(1, "MailTo"));
		}

		private string ErrorOf(int row, string column)
		{
			return Grid[Grid.Columns[column].Index, row].ErrorText;
		}

		[Fact]
		public void Send_mail_gives_the_ticked_rows_with_their_edited_addresses_and_closes()
		{
			Show();
			// Rows 0 and 4 are Ann in G3 and Cy in G7; Cy's typed address is still in edit when
			// Send is pressed, yet it reaches the result.
			Ui.Click(Grid, 0, "chkbox");
			Ui.Click(Grid, 4, "chkbox");
			Ui.Type(Grid, 4, "MailTo", "cy@x.org");

			// Null means no message box opened; SendMailData stays readable after the form is
			// disposed.
			Assert.Null(Press("ultSendMail", "OK"));
			Assert.True(form.IsDisposed);
			Assert.Equal(new[] { "Ann ann@x.com", "Cy cy@x.org" }, form.SendMailData.Rows.Cast<DataRow>().Select(row => row["ShorName1"] + " " + row["MailTo"]));
		}

		[Fact]
		public void Send_mail_stays_open_without_a_sendable_row_and_closing_still_asks()
		{
			Show();
			Assert.Equal("Please select atleast one customer to send mail.", Press("ultSendMail", "OK"));
			// Ticking Bob, who has no address, sends nothing and shows no message; the Mail To
			// error is the only sign.
			Ui.Click(Grid, 1, "chkbox");
			Assert.Null(Press("ultSendMail", "OK"));
			Assert.Equal("Invalid E-MailID", Grid[Grid.Columns["MailTo"].Index, 1].ErrorText);

			Assert.Equal(ClosePrompt, Ui.Answer("Cancel", () => Ui.PressKey(form, "Escape")));
			Assert.True(form.Visible);
		}

		[Fact]
		public void Cancel_escape_and_the_close_box_ask_first_and_ok_discards_the_edits()
		{
			Show();
			Assert.Equal(ClosePrompt, Ui.Answer("Cancel", () => Ui.PressKey(form, "Escape")));
			Ui.Type(Grid, 0, "MailTo", "new@x.com");
			Assert.Equal(ClosePrompt, Press("ultCancelMail", "Cancel"));
			Assert.True(form.Visible);

			// OK to the close box disposes the form, and row 0 keeps Ann's stored address, so the
			// typed one was discarded.
			Assert.Equal(ClosePrompt, Ui.Answer("OK", form.Close));
			Assert.True(form.IsDisposed);
			Assert.Equal("ann@x.com", form.SendMailData.Rows[0]["MailTo"]);
		}
	}
}
