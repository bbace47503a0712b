/*
 * Calls the mail-data bridge and the address check straight through the bridge factory, with no
 * form. Only the first test reseeds the database; the address check needs no rows.
 */
using System.Data;
using System.Linq;
using Bralerio.AppServices.BridgeFactory.VMGold;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.Common;
using Xunit;

namespace VMGold.Tests
{
	public class MailDataTests
	{
		private readonly CommonLibBridgeFactory factory = new CommonLibBridgeFactory(new DataLib(Database.ConnectionString));

		/// <summary>
		/// Only TempGrouTable carries data; the other three tables are added empty, with no
		/// columns.
		/// </summary>
		private static DataSet MasterData(params int[] groupIDs)
		{
			DataSet masterData = new DataSet();
			DataTable groups = masterData.Tables.Add("TempGrouTable");
			groups.Columns.Add("GrouID", typeof(int));
			foreach (int groupID in groupIDs) groups.Rows.Add(groupID);
			masterData.Tables.Add("TempBranches");
			masterData.Tables.Add("TempDistributor");
			masterData.Tables.Add("TempSaleChannels");
			return masterData;
		}

		[Fact]
		public void GetMailDataSet_gives_the_members_of_the_listed_groups_or_of_every_group()
		{
			Database.Reset();
			DataTable members = factory.GetCommonGUIdBridge(VMGoldCommonGUI.MailIDSelectionScreen).GetMailDataSet(MasterData(5, 7)).Tables[0];

			Assert.Equal(new[] { "LookUpID", "chkbox", "Group Code", "GrouName", "ShorName", "ShorName1", "MailTo", "CCTo", "MembID", "Description", "FirsName", "LastName" },
				members.Columns.Cast<DataColumn>().Select(column => column.ColumnName));
			// Groups 5 and 7 give Dee, Ann and Cy in group-code order; Cy has no Mail To, so an
			// empty value leaves two spaces.
			Assert.Equal(new[] { "G5 BRZ Dee dee@x.com False", "G7 SLV Ann ann@x.com False", "G7 SLV Cy  False" },
				members.Rows.Cast<DataRow>().Select(row => string.Join(" ", row["Group Code"], row["ShorName"], row["ShorName1"], row["MailTo"], row["chkbox"])));
			// An empty group list returns every membership, five rows.
			Assert.Equal(5, factory.GetCommonGUIdBridge(VMGoldCommonGUI.MailIDSelectionScreen).GetMailDataSet(MasterData()).Tables[0].Rows.Count);
		}

		[Fact]
		public void IsValidEmailAddress_takes_one_address_or_empty_text()
		{
			Assert.True(factory.GetCommonLibBridge().IsValidEmailAddress("ann.lee@mail.example.com"));
			// ann@example is rejected, while empty text passes.
			Assert.False(factory.GetCommonLibBridge().IsValidEmailAddress("ann@example"));
			Assert.True(factory.GetCommonLibBridge().IsValidEmailAddress(""));
		}
	}
}
