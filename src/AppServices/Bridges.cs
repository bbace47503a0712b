using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Bralerio.AppServices.IBridge.VMGold;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.Common;

namespace Bralerio.AppServices.IBridge.VMGold
{
	public interface ICommonLibBridge
	{
		bool IsValidEmailAddress(string emailAddress);
	}

	public interface ICommonGUIBridge
	{
		DataSet GetMailDataSet(DataSet masterData);
	}
}

namespace Bralerio.AppServices.BridgeFactory.VMGold
{
	/// <summary>Makes the bridges to the common library and to the common GUI layer.</summary>
	public class CommonLibBridgeFactory
	{
		private readonly DataLib dataLib;

		public CommonLibBridgeFactory(DataLib dataLib)
		{
			this.dataLib = dataLib;
		}

		public ICommonLibBridge GetCommonLibBridge()
		{
			return new CommonLibBridge();
		}

		public ICommonGUIBridge GetCommonGUIdBridge(VMGoldCommonGUI screen)
		{
			switch (screen)
			{
				case VMGoldCommonGUI.MailIDSelectionScreen:
					return new CommonGUIBridge(dataLib);
				default:
					throw new ArgumentOutOfRangeException("screen");
			}
		}
	}

	public class CommonLibBridge : ICommonLibBridge
	{
		private static readonly Regex emailAddress = new Regex(@"^[\w.+-]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)*\.[A-Za-z]{2,}$");

		/// <summary>
		/// True for one address of the form local@domain.tld, and for empty text: a MailTo left
		/// empty is flagged by the send itself, and CCTo is optional.
		/// </summary>
		public bool IsValidEmailAddress(string address)
		{
			return string.IsNullOrEmpty(address) || emailAddress.IsMatch(address);
		}
	}

	public class CommonGUIBridge : ICommonGUIBridge
	{
		// The group's ShorName comes before the member's, which the adapter names ShorName1.
		private const string MailDataQuery =
			"SELECT gm.lookupid AS \"LookUpID\", false AS \"chkbox\", g.groucode AS \"Group Code\", g.grouname AS \"GrouName\", " +
			"g.shorname AS \"ShorName\", m.shorname AS \"ShorName\", m.mailto AS \"MailTo\", m.ccto AS \"CCTo\", m.membid AS \"MembID\", " +
			"m.description AS \"Description\", m.firsname AS \"FirsName\", m.lastname AS \"LastName\" " +
			"FROM groupmembers gm JOIN groups g ON g.grouid = gm.grouid JOIN members m ON m.membid = gm.membid " +
			"WHERE cardinality(@GroupIDs) = 0 OR gm.grouid = ANY(@GroupIDs) " +
			"ORDER BY g.groucode, m.shorname, gm.lookupid";

		private readonly DataLib dataLib;

		public CommonGUIBridge(DataLib dataLib)
		{
			this.dataLib = dataLib;
		}

		/// <summary>
		/// The members of the groups in the first table, TempGrouTable, or of every group when it
		/// has no rows. The branch, distributor and sales-channel tables are not read.
		/// </summary>
		public DataSet GetMailDataSet(DataSet masterData)
		{
			DataTable groups = masterData.Tables["TempGrouTable"];
			List<int> groupIDs = new List<int>();
			foreach (DataRow group in groups.Rows)
			{
				groupIDs.Add(Convert.ToInt32(group["GrouID"]));
			}
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("GroupIDs", groupIDs.ToArray());
			return dataLib.ExecuteDataSet(MailDataQuery, parameters);
		}
	}
}
