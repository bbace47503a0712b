using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Npgsql;

// The dialogs share one X display and one message loop: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VMGold.Tests
{
	/// <summary>What the tests do as a user does: reach a dialog's controls, click, type, press keys and answer message boxes.</summary>
	internal static class Ui
	{
		public static T Control<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		public static void Pump()
		{
			for (int round = 0; round < 5; round++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>Runs an action, presses the named button of the message box it opens and gives the box's text, or null when none opened.</summary>
		public static string Answer(string button, Action action)
		{
			string text = null;
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
					if (box == null) return;
					timer.Stop();
					text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
					box.Controls.OfType<Button>().First(control => control.Text == button).PerformClick();
				};
				timer.Start();
				action();
				Pump();
			}
			return text;
		}

		/// <summary>Clicks the middle of a grid cell with the X server's mouse.</summary>
		public static void Click(DataGridView grid, int row, string column)
		{
			Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns[column].Index, row, false);
			Point point = grid.PointToScreen(new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
			Xdotool("mousemove " + point.X + " " + point.Y + " click 1");
		}

		/// <summary>Types into a grid cell's editor; the cell stays in edit until another is chosen.</summary>
		public static void Type(DataGridView grid, int row, string column, string text)
		{
			grid.CurrentCell = grid[column, row];
			grid.BeginEdit(true);
			grid.EditingControl.Text = text;
			Pump();
		}

		public static void PressKey(Form form, string key)
		{
			Pump();
			form.Activate();
			(form.ActiveControl ?? form).Focus();
			Xdotool("windowfocus --sync " + form.Handle + " key " + key);
		}

		/// <summary>Types keys into a control, one key at a time.</summary>
		public static void TypeKeys(Form form, Control control, string text)
		{
			Pump();
			form.Activate();
			control.Focus();
			Xdotool("windowfocus --sync " + form.Handle + " type --delay 20 '" + text + "'");
		}

		private static void Xdotool(string arguments)
		{
			Process.Start("xdotool", arguments).WaitForExit();
			Pump();
		}
	}

	internal static class Database
	{
		public static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["VMGold"].ConnectionString;

		/// <summary>
		/// Leaves three groups: G3 Gold with Ann and Bob (no address), G5 Bronze with Dee, and
		/// G7 Silver with Ann and Cy (a CC address only).
		/// </summary>
		public static void Reset()
		{
			using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
			{
				connection.Open();
				new NpgsqlCommand(
					"TRUNCATE groupmembers, groups, members;" +
					"INSERT INTO groups VALUES (3, 'G3', 'Gold', 'GLD'), (5, 'G5', 'Bronze', 'BRZ'), (7, 'G7', 'Silver', 'SLV');" +
					"INSERT INTO members VALUES (1, 'Ann', 'Ann', 'Lee', 'Trader', 'ann@x.com', NULL), (2, 'Bob', 'Bob', 'Roe', NULL, '', NULL)," +
					" (3, 'Cy', 'Cy', 'Doe', NULL, NULL, 'cy@x.org'), (4, 'Dee', 'Dee', 'Ray', NULL, 'dee@x.com', NULL);" +
					"INSERT INTO groupmembers VALUES (10, 3, 1), (11, 3, 2), (12, 5, 4), (13, 7, 1), (14, 7, 3);",
					connection).ExecuteNonQuery();
			}
		}
	}
}
