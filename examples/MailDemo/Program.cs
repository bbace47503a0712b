using System;
using System.Configuration;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.Windows.Forms.VMGold;

namespace MailDemo
{
	/// <summary>
	/// Does a caller's part: shows GetMailID for the groups named on the command line (none:
	/// every group) and prints what was chosen, then shows SearchForm and prints its conditions.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			DataLib dataLib = new DataLib(ConfigurationManager.ConnectionStrings["VMGold"].ConnectionString);
			DataTable groups = new DataTable();
			groups.Columns.Add("GrouID", typeof(int));
			foreach (string groupID in args) groups.Rows.Add(int.Parse(groupID));

			using (GetMailID mailForm = new GetMailID(dataLib))
			{
				mailForm.SelectedCustomers = groups.DefaultView;
				mailForm.GetMaildata();
				mailForm.ShowDialog();
				// A confirmed close gives back the whole table with every tick undone.
				DataRow[] sent = mailForm.SendMailData == null ? new DataRow[0] : mailForm.SendMailData.Select("chkbox = true");
				if (sent.Length == 0) Console.WriteLine("Nothing was sent.");
				foreach (DataRow row in sent)
				{
					Console.WriteLine("Send to {0}: MailTo={1} CCTo={2}", row["ShorName1"], row["MailTo"], row["CCTo"]);
				}
			}

			DataTable columns = new DataTable();
			columns.Columns.Add("ColumnsNames");
			columns.Columns.Add("ColumnsDBNames");
			columns.Columns.Add("ColumnsDataType");
			columns.Rows.Add("Member Name", "shorname", "System.String");
			columns.Rows.Add("Joined On", "joinedon", "System.DateTime");
			columns.Rows.Add("Balance", "balance", "System.Decimal");
			columns.Rows.Add("Active", "active", "System.Boolean");
			using (SearchForm searchForm = new SearchForm())
			{
				searchForm.ColumnNamesTable = columns;
				searchForm.ShowDialog();
				Console.WriteLine("ToBeClosed: {0}", searchForm.ToBeClosed);
				if (searchForm.FilterConditionsTable == null) return;
				foreach (DataRow row in searchForm.FilterConditionsTable.Rows)
				{
					Console.WriteLine("Condition: {0}", string.Join(" | ", row.ItemArray));
				}
			}
		}
	}
}
