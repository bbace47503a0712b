/*
 * Shows a grid of group members and their e-mail addresses, lets the user tick the members to mail
 * and edit their To and CC addresses, and hands the ticked rows back to the caller. The caller
 * sets SelectedCustomers and then calls a GetMaildata overload. That overload reduces the view to
 * distinct group IDs, fetches the mail table through the GUI bridge and binds the table's default
 * view to the grid. Edits and ticks are checked as they happen with the library bridge's address
 * check, and each failure is stored as a column error on the underlying DataRow. Send copies the
 * ticked rows into the table exposed by SendMailData and closes. Any other close asks for
 * confirmation, rolls back changes and exposes the whole table.
 */
#region { using namespaces used by this class }

using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

using Bralerio.Windows.Forms.InfragisticsExtended;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.Common;
using Bralerio.AppServices.BridgeFactory.VMGold;
using Bralerio.AppServices.IBridge.VMGold;
using Bralerio.AppServices.Exception;
using Exception = System.Exception;

#endregion
namespace Bralerio.Windows.Forms.VMGold
{
	public class GetMailID : BaseForm
	{
		#region { Instance attributes of this class }
      /// <summary>
      /// Result read through SendMailData. After a send it holds the ticked rows; after a confirmed
      /// close it holds the whole mail table with changes rolled back. It is null until the first
      /// send attempt or close.
      /// </summary>
      private DataTable mailData = null;
		/// <summary>
		/// A value of 0 makes the Closing handler ask for confirmation. Only a completed send sets
		/// it to 1.
		/// </summary>
		private int flag = 0;
		/// <summary>
		/// The caller's view of selected customers; its GrouID column chooses the groups to fetch.
		/// It must be set before GetMaildata runs, because both overloads read Count on it.
		/// </summary>
		private DataView dvSelectedCustomer = null; 
		private DataView dvDistributor = null;     
      private DataView dvBranches = null;         
      private DataView dvSalesChannel = null;
		/// <summary>
		/// Fetches the mail table. It is created in the constructor for the mail-ID selection
		/// screen.
		/// </summary>
		private ICommonGUIBridge iCommonGUIBridge = null;
		/// <summary>
		/// Holds the fetched data. The handlers that read Tables[0] need GetMaildata to have filled
		/// it first, because this starting DataSet has no tables.
		/// </summary>
		private DataSet getMailDataSet = new DataSet();
      private Infragistics.Win.Misc.UltraGroupBox ultGrouMailDeta;
		private Infragistics.Win.Misc.UltraButton ultCancelMail;
		private Infragistics.Win.Misc.UltraButton ultSendMail;
		/// <summary>
		/// Caption for every message box shown by this form.
		/// </summary>
		private string applicationName = "";
		private Infragistics.Win.Misc.UltraGroupBox ultGrouMailID;
		/// <summary>
		/// Set by setMailDataGrid. AssignDataSourceToGrid reads it straight after that call.
		/// </summary>
		private UltraGridBand mailDataGridBand = null;
      private UltraCheckEditor uchkSelectAllMail;
		private Bralerio.Shared.DataAccess.DataLib dataLibrary = null;
		/// <summary>
		/// Supplies IsValidEmailAddress for the edit and tick checks.
		/// </summary>
		private ICommonLibBridge iCommonLibBridge = null;
      private UltraGrid ugrdGrouMailDeta;
      private UltraCheckEditor uchkShowValidCustomers;
      private System.Windows.Forms.Label label1;
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;

		#endregion

		#region { Constructors }
      /// <summary>
      /// Builds both bridges from one factory bound to the given DataLib, and drops the factory
      /// once they exist. Any failure, including one in the designer setup, reaches the caller.
      /// AppName becomes null if that setting is absent.
      /// </summary>
      public GetMailID (DataLib dataLib)
		{

			CommonLibBridgeFactory commonLibBridgeFactory = null;
            
			try{
				InitializeComponent ();
				dataLibrary = dataLib;
				commonLibBridgeFactory = new CommonLibBridgeFactory(dataLibrary);
				iCommonLibBridge = commonLibBridgeFactory.GetCommonLibBridge();
				iCommonGUIBridge = commonLibBridgeFactory.GetCommonGUIdBridge(VMGoldCommonGUI.MailIDSelectionScreen);
				applicationName = ConfigurationManager.AppSettings["AppName"];
			}catch{
				throw;
			}
         finally
         {
            commonLibBridgeFactory = null; 
			}
		}
		#endregion

		#region { Methods that are indirectly invoked       				}
      /// <summary>
      /// Disposes the designer components only on an explicit dispose, then lets the base form
      /// release its controls.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }


		/// <summary>
		/// Designer layout. The grid fills the inner group box, and its layout forbids adding rows
		/// and updates until AssignDataSourceToGrid enables updates on the band. The check boxes,
		/// buttons, grid events and form events are wired to the handlers below.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            this.ultGrouMailDeta = new Infragistics.Win.Misc.UltraGroupBox();
            this.uchkShowValidCustomers = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultCancelMail = new Infragistics.Win.Misc.UltraButton();
            this.ultSendMail = new Infragistics.Win.Misc.UltraButton();
            this.ultGrouMailID = new Infragistics.Win.Misc.UltraGroupBox();
            this.uchkSelectAllMail = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ugrdGrouMailDeta = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ultGrouMailDeta)).BeginInit();
            this.ultGrouMailDeta.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultGrouMailID)).BeginInit();
            this.ultGrouMailID.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugrdGrouMailDeta)).BeginInit();
            this.SuspendLayout();
            // 
            // ultGrouMailDeta
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(126)))), ((int)(((byte)(126)))));
            this.ultGrouMailDeta.Appearance = appearance1;
            this.ultGrouMailDeta.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.ultGrouMailDeta.Controls.Add(this.uchkShowValidCustomers);
            this.ultGrouMailDeta.Controls.Add(this.ultCancelMail);
            this.ultGrouMailDeta.Controls.Add(this.ultSendMail);
            this.ultGrouMailDeta.Controls.Add(this.ultGrouMailID);
            this.ultGrouMailDeta.Controls.Add(this.label1);
            this.ultGrouMailDeta.Location = new System.Drawing.Point(8, 11);
            this.ultGrouMailDeta.Name = "ultGrouMailDeta";
            this.ultGrouMailDeta.Size = new System.Drawing.Size(912, 502);
            this.ultGrouMailDeta.TabIndex = 28;
            // 
            // uchkShowValidCustomers
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.FontData.BoldAsString = "True";
            appearance2.FontData.Name = "Trebuchet MS";
            appearance2.ForeColorDisabled = System.Drawing.Color.DarkGray;
            this.uchkShowValidCustomers.Appearance = appearance2;
            this.uchkShowValidCustomers.BackColor = System.Drawing.Color.Transparent;
            this.uchkShowValidCustomers.BackColorInternal = System.Drawing.Color.Transparent;
            this.uchkShowValidCustomers.Location = new System.Drawing.Point(8, 470);
            this.uchkShowValidCustomers.Name = "uchkShowValidCustomers";
            this.uchkShowValidCustomers.Size = new System.Drawing.Size(250, 14);
            this.uchkShowValidCustomers.TabIndex = 23;
            this.uchkShowValidCustomers.Text = "Show customers with valid E-Mail ID";
            this.uchkShowValidCustomers.UseAppStyling = false;
            this.uchkShowValidCustomers.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.uchkShowValidCustomers.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.uchkShowValidCustomers.CheckedChanged += new System.EventHandler(this.uchkShowValidCustomers_CheckedChanged);
            // 
            // ultCancelMail
            // 
            appearance3.ForeColorDisabled = System.Drawing.SystemColors.ControlDarkDark;
            this.ultCancelMail.Appearance = appearance3;
            this.ultCancelMail.Location = new System.Drawing.Point(828, 470);
            this.ultCancelMail.Name = "ultCancelMail";
            this.ultCancelMail.Size = new System.Drawing.Size(75, 23);
            this.ultCancelMail.TabIndex = 21;
            this.ultCancelMail.Text = "Cancel";
            this.ultCancelMail.Click += new System.EventHandler(this.ultCancelMail_Click);
            // 
            // ultSendMail
            // 
            appearance4.ForeColorDisabled = System.Drawing.SystemColors.ControlDarkDark;
            this.ultSendMail.Appearance = appearance4;
            this.ultSendMail.Location = new System.Drawing.Point(740, 470);
            this.ultSendMail.Name = "ultSendMail";
            this.ultSendMail.Size = new System.Drawing.Size(75, 23);
            this.ultSendMail.TabIndex = 20;
            this.ultSendMail.Text = "Send Mail";
            this.ultSendMail.Click += new System.EventHandler(this.ultSendMail_Click);
            // 
            // ultGrouMailID
            // 
            this.ultGrouMailID.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Left;
            this.ultGrouMailID.Controls.Add(this.uchkSelectAllMail);
            this.ultGrouMailID.Controls.Add(this.ugrdGrouMailDeta);
            appearance5.FontData.BoldAsString = "True";
            this.ultGrouMailID.HeaderAppearance = appearance5;
            this.ultGrouMailID.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
            this.ultGrouMailID.Location = new System.Drawing.Point(8, 26);
            this.ultGrouMailID.Name = "ultGrouMailID";
            this.ultGrouMailID.Size = new System.Drawing.Size(896, 438);
            this.ultGrouMailID.TabIndex = 3;
            this.ultGrouMailID.Text = "Group Detail";
            this.ultGrouMailID.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Classic;
            // 
            // uchkSelectAllMail
            // 
            appearance6.BackColor = System.Drawing.Color.Transparent;
            appearance6.FontData.BoldAsString = "True";
            appearance6.FontData.Name = "Trebuchet MS";
            appearance6.ForeColorDisabled = System.Drawing.Color.DarkGray;
            this.uchkSelectAllMail.Appearance = appearance6;
            this.uchkSelectAllMail.BackColor = System.Drawing.Color.Transparent;
            this.uchkSelectAllMail.BackColorInternal = System.Drawing.Color.Transparent;
            this.uchkSelectAllMail.Location = new System.Drawing.Point(9, 24);
            this.uchkSelectAllMail.Name = "uchkSelectAllMail";
            this.uchkSelectAllMail.Size = new System.Drawing.Size(87, 14);
            this.uchkSelectAllMail.TabIndex = 22;
            this.uchkSelectAllMail.Text = "Select All";
            this.uchkSelectAllMail.UseAppStyling = false;
            this.uchkSelectAllMail.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.uchkSelectAllMail.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.uchkSelectAllMail.CheckedChanged += new System.EventHandler(this.uchkSelectAllMail_CheckedChanged);
            // 
            // ugrdGrouMailDeta
            // 
            this.ugrdGrouMailDeta.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance7.FontData.BoldAsString = "True";
            this.ugrdGrouMailDeta.DisplayLayout.CaptionAppearance = appearance7;
            this.ugrdGrouMailDeta.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ugrdGrouMailDeta.DisplayLayout.MaxColScrollRegions = 1;
            this.ugrdGrouMailDeta.DisplayLayout.MaxRowScrollRegions = 1;
            this.ugrdGrouMailDeta.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ugrdGrouMailDeta.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.ugrdGrouMailDeta.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            appearance8.FontData.BoldAsString = "True";
            this.ugrdGrouMailDeta.DisplayLayout.Override.FixedHeaderAppearance = appearance8;
            appearance9.FontData.BoldAsString = "True";
            this.ugrdGrouMailDeta.DisplayLayout.Override.FixedRowAppearance = appearance9;
            appearance10.FontData.BoldAsString = "True";
            this.ugrdGrouMailDeta.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ugrdGrouMailDeta.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.ExtendSelect;
            appearance11.FontData.BoldAsString = "False";
            this.ugrdGrouMailDeta.DisplayLayout.Override.RowSelectorHeaderAppearance = appearance11;
            this.ugrdGrouMailDeta.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.Default;
            this.ugrdGrouMailDeta.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.RowNumber;
            this.ugrdGrouMailDeta.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ugrdGrouMailDeta.DisplayLayout.Override.RowSelectorWidth = 40;
            this.ugrdGrouMailDeta.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Free;
            this.ugrdGrouMailDeta.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugrdGrouMailDeta.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugrdGrouMailDeta.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ugrdGrouMailDeta.DisplayLayout.Override.SupportDataErrorInfo = Infragistics.Win.UltraWinGrid.SupportDataErrorInfo.RowsAndCells;
            this.ugrdGrouMailDeta.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Show;
            this.ugrdGrouMailDeta.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ugrdGrouMailDeta.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugrdGrouMailDeta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugrdGrouMailDeta.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ugrdGrouMailDeta.Location = new System.Drawing.Point(2, 19);
            this.ugrdGrouMailDeta.Name = "ugrdGrouMailDeta";
            this.ugrdGrouMailDeta.Size = new System.Drawing.Size(892, 417);
            this.ugrdGrouMailDeta.TabIndex = 21;
            this.ugrdGrouMailDeta.Tag = "";
            this.ugrdGrouMailDeta.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ugrdGrouMailDeta_CellChange);
            this.ugrdGrouMailDeta.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ugrdGrouMailDeta_AfterCellUpdate);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 16);
            this.label1.TabIndex = 23;
            this.label1.Text = "Select The Customers To E-Mail";
            // 
            // GetMailID
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(928, 523);
            this.Controls.Add(this.ultGrouMailDeta);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "GetMailID";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Customers E-MailID Selection";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.GetMailID_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GetMailID_KeyDown);
            this.Load += new System.EventHandler(this.GetMailID_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultGrouMailDeta)).EndInit();
            this.ultGrouMailDeta.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultGrouMailID)).EndInit();
            this.ultGrouMailID.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugrdGrouMailDeta)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#region { Sets data grid's properties to appropriate values    	}
		/// <summary>
		/// Needs a bound grid. It indexes band 0 and every listed column by key, so a data table
		/// lacking any of these keys throws, and the exception is rethrown. Group code, group name
		/// and member name become ActivateOnly: they can be selected but not edited. The tick box,
		/// MailTo and CCTo stay editable once updates are turned on.
		/// </summary>
		public void setMailDataGrid()
		{
            try {
                mailDataGridBand = ugrdGrouMailDeta.DisplayLayout.Bands[0];

                //Hiding ID columns
                mailDataGridBand.Columns["LookUpID"].Hidden = true;
                mailDataGridBand.Columns["chkbox"].Header.Caption = "";
                mailDataGridBand.Columns["chkbox"].Width = 95;
                mailDataGridBand.Columns["Group Code"].Header.Caption = "Group Code";
                mailDataGridBand.Columns["Group Code"].Width = 70;
                mailDataGridBand.Columns["Group Code"].CellActivation = Activation.ActivateOnly;
                mailDataGridBand.Columns["GrouName"].Header.Caption = "Group Name";
                mailDataGridBand.Columns["GrouName"].Width = 150;
                mailDataGridBand.Columns["GrouName"].CellActivation = Activation.ActivateOnly;
                mailDataGridBand.Columns["ShorName1"].Header.Caption = "Member Name";
                mailDataGridBand.Columns["ShorName1"].Width = 150;
                mailDataGridBand.Columns["ShorName1"].CellActivation = Activation.ActivateOnly;
                mailDataGridBand.Columns["MailTo"].Header.Caption = "Mail To";
                mailDataGridBand.Columns["MailTo"].Width = 200;
                mailDataGridBand.Columns["CCTo"].Header.Caption = "CC To";
                mailDataGridBand.Columns["CCTo"].Width = 200;
                
                //Hiding other tables columns
                mailDataGridBand.Columns["MembID"].Hidden = true;
                mailDataGridBand.Columns["Description"].Hidden = true;
                mailDataGridBand.Columns["ShorName"].Hidden = true;
                mailDataGridBand.Columns["FirsName"].Hidden = true;
                mailDataGridBand.Columns["LastName"].Hidden = true; 
            }
            catch { 
                throw; 
            }
        }
		#endregion

		#region { Invoke business component to get the required data	  	}

		/// <summary>
		/// Builds a request set of four tables under fixed names, asks the GUI bridge for the mail
		/// data, binds its first table and returns the grid's row count. With no selected
		/// customers, the group table goes out empty and without columns. Bridge failures are
		/// rethrown. Binding failures are shown and logged inside AssignDataSourceToGrid, so the
		/// count is still returned.
		/// </summary>
		public int GetMaildata(){
            DataTable tempGrouTable = new DataTable("TempGrouTable");
            DataTable dtGroupFilter = null;
            int selectedGrouID = 0;
            int selectedPrevGrouID = 0;
			
            try {

                    #region Uncommenting the following lines temporarily for filtering some groups

                    // The following code is to convert the data view into a table which
                    // contains only selected GrouIDs
                    if (dvSelectedCustomer.Count != 0) {
                        // Sorting puts equal IDs next to each other, so the loop can drop
                        // duplicates by comparing each ID with the previous one only. Example: IDs
                        // 7, 5, 7 sort to 5, 7, 7 and give rows 5 and 7. Unsorted, the second 7
                        // would hit the primary key and throw. The sort also stays on the caller's
                        // view.
                        dvSelectedCustomer.Sort = "GrouID";
                        dtGroupFilter = new DataTable("dtGroupFilter");
                        dtGroupFilter.Columns.Add("GrouID",typeof(Int32));
                        dtGroupFilter.PrimaryKey = new DataColumn[]{dtGroupFilter.Columns["GrouID"]};

                        for (int i = 0; i < dvSelectedCustomer.Count; i++) {
                            selectedGrouID = Convert.ToInt32(dvSelectedCustomer[i]["GrouID"]);
                            if (selectedGrouID != selectedPrevGrouID)
                                dtGroupFilter.Rows.Add(new object[]{selectedGrouID});
                            selectedPrevGrouID = selectedGrouID;
                        }
                      
                        // The copy keeps the rows and the GrouID key. The rename gives it the name
                        // the request expects.
                        tempGrouTable = dtGroupFilter.Copy();
                        tempGrouTable.TableName = "TempGrouTable";
                    }
                    #endregion

                    DataSet dsMasterData = new DataSet();
                    //Add GrouID Table into the dataset
                    dsMasterData.Tables.Add(tempGrouTable);
                    //Add Branches Table into the dataset
                    dsMasterData.Tables.Add("TempBranches");
                    //Add Distributor Table into the dataset
                    dsMasterData.Tables.Add("TempDistributor");
                    //Add SaleChannel Table into the dataset
                    dsMasterData.Tables.Add("TempSaleChannels");
    
                    
                    // Replaces any earlier result, so calling this again discards the ticks and
                    // edits made on the old table.
                    getMailDataSet = iCommonGUIBridge.GetMailDataSet(dsMasterData);

                    AssignDataSourceToGrid(getMailDataSet.Tables[0].DefaultView);

            }
            catch{
                throw;
            }
           return ugrdGrouMailDeta.Rows.Count; 
          
		}
        
		/// <summary>
		///  This method is called from Folio - Ledger Interface (CommonGUI Component)
		/// </summary>
		/// <param name="callByFolioLedger">pass any bool value (true / false as per the parameter)</param>
        /// <remarks>This method is called from Folio - Ledger Interface (CommonGUI Component)</remarks>
		public int GetMaildata(bool callByFolioLedger){

            // Sends the same request as the parameterless overload. Here the filter table itself,
            // renamed, goes into the set. With no selected customers, a new empty table under the
            // same name takes its place.
            DataTable dtGroupFilter = null;
            int selectedGrouID = 0;
            int selectedPrevGrouID = 0;

            try {

                #region Uncommenting the following lines temporarily for filtering some groups
                // The following code is to convert the data view into a table which
                // contains only selected GrouIDs
                if (dvSelectedCustomer.Count != 0) {
                    dvSelectedCustomer.Sort = "GrouID";
                    dtGroupFilter = new DataTable("dtGroupFilter");
                    dtGroupFilter.Columns.Add("GrouID",typeof(Int32));
                    dtGroupFilter.PrimaryKey = new DataColumn[]{dtGroupFilter.Columns["GrouID"]};

                    for(int i = 0; i < dvSelectedCustomer.Count; i++)
                    {
                        selectedGrouID = Convert.ToInt32(dvSelectedCustomer[i]["GrouID"]);
                        if (selectedGrouID != selectedPrevGrouID)
                            dtGroupFilter.Rows.Add(new object[]{selectedGrouID});
                        selectedPrevGrouID = selectedGrouID;
                    }
                }
                #endregion
                
                DataSet dsMasterData = new DataSet();
                //Add GrouID Table into the dataset: the selected groups, as the first overload
                //sends them, or an empty table for every group
                if (dtGroupFilter != null) {
                    dtGroupFilter.TableName = "TempGrouTable";
                    dsMasterData.Tables.Add(dtGroupFilter);
                }
                else {
                    dsMasterData.Tables.Add("TempGrouTable");
                }
                //Add Branches Table into the dataset
                dsMasterData.Tables.Add("TempBranches");
                //Add Distributor Table into the dataset
                dsMasterData.Tables.Add("TempDistributor");
                //Add SaleChannel Table into the dataset
                dsMasterData.Tables.Add("TempSaleChannels");

                getMailDataSet = iCommonGUIBridge.GetMailDataSet(dsMasterData);

                AssignDataSourceToGrid(getMailDataSet.Tables[0].DefaultView);
                
			}catch{
				throw;
                
			}

            return ugrdGrouMailDeta.Rows.Count; 
		}	
		
				
	

        /// <summary>
        /// Binds the view, then styles it through setMailDataGrid. That call sets mailDataGridBand,
        /// so the band-level AllowUpdate can only be set after it; this turns editing on despite
        /// the layout's False. It also adds a filter row, and rows hidden by that row stay in the
        /// table. Errors are shown and logged, not thrown.
        /// </summary>
        private void AssignDataSourceToGrid(DataView mailDataView)
        {
            try {
                ugrdGrouMailDeta.DataSource = mailDataView;
                setMailDataGrid();

                mailDataGridBand.Override.AllowUpdate = DefaultableBoolean.True;
                ugrdGrouMailDeta.DataBind();

                // Provides filtering option
                ugrdGrouMailDeta.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
                ugrdGrouMailDeta.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
            }
            catch (Exception generalException) {
                ProcessError(generalException, HandlerBahaviourType.DisplayAndLogError);
            }
        }
		#endregion
        #region { On Click of Send/Cancel Button		  		}
        /// <summary>
        /// Commits the active cell's pending edit so the table reflects it, then picks the ticked
        /// rows. It refuses to send when no row qualifies, when a picked row carries an error, or
        /// when a picked row has an empty MailTo. Otherwise it copies the picked rows into mailData
        /// and closes without the prompt.
        /// </summary>
        private void ultSendMail_Click(object sender, System.EventArgs e) {
            DataRow[] mailDataRows = null;
            bool emailErrorFound = false;
            DataTable dtEmail = null;

            try {
                ugrdGrouMailDeta.UpdateData();
                dtEmail = getMailDataSet.Tables[0];

                #region Find if any email id validations are pending

                #region Filter table based on check box selected
                if (uchkShowValidCustomers.Checked) {
                    // Uses the same test as the show-valid display filter, so a ticked row hidden
                    // by that filter is not sent. Rows hidden only by the grid's filter row are
                    // not excluded, because Select reads the table, not the grid.
                    mailDataRows = dtEmail.Select("(chkbox= true) AND ((MailTo IS NOT NULL AND MailTo <> '') OR (CCTo IS NOT NULL AND CCTo <> ''))");
                }
                else {
                    // Takes every ticked row in the table, whether or not the grid currently shows
                    // it.
                    mailDataRows = dtEmail.Select("chkbox= true");
                }
                #endregion

                #region Return if no rows, or no customers selected
                if (ugrdGrouMailDeta.Rows.Count == 0 || mailDataRows.Length == 0) {
                    UltraMessageBox.Show("Please select atleast one customer to send mail.", applicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                #endregion
                #endregion

                // Reset on each attempt, so an attempt that stops below leaves an empty table
                // here.
                mailData = new DataTable();

                
                // A column error on a ticked row stops the send and leaves the form open, with the
                // error shown on that row. Rows that are not ticked are not sent and do not count.
                if (!Array.Exists(mailDataRows, mailDataRow => mailDataRow.HasErrors)) {

                    #region Find if any email id validations are pending
                    if (mailDataRows.Length > 0) {
                        foreach (DataRow mailDataRow in mailDataRows) {
                            // Convert.ToString turns DBNull into an empty string, so a null MailTo
                            // is caught as well. Example: with show-valid checked, a ticked row
                            // with only CCTo filled passes the filter but stops here with a MailTo
                            // error.
                            if (Convert.ToString(mailDataRow["MailTo"]) == "") {
                                mailDataRow.SetColumnError("MailTo", "Invalid E-MailID");
                                emailErrorFound = true;
                            }
                            else {
                                mailDataRow.SetColumnError("MailTo", "");
                            }
                        }
                    }

                    // The loop finishes before this check, so every picked row with an empty
                    // MailTo is marked, not just the first.
                    if (emailErrorFound) {
                        return;
                    }
                    #endregion

                    // Clone copies only the schema. ImportRow then adds each picked row with its
                    // values and row state.
                    mailData = getMailDataSet.Tables[0].Clone();
                    for (int rowIndex = 0; rowIndex < mailDataRows.Length; rowIndex++) {
                        mailData.ImportRow(mailDataRows[rowIndex]);
                    }
                    // Marks the close as a send so the Closing handler skips its confirmation
                    // prompt. A send that returns early leaves flag at 0.
                    flag = 1;
                    Close();
                }
            }
            catch (Exception generalException) {
                ProcessError(generalException, HandlerBahaviourType.DisplayAndLogError);
            }
        }

        /// <summary>
        /// Clears the flag so the Closing handler asks for confirmation, the same path taken by
        /// Escape and the title-bar close.
        /// </summary>
        private void ultCancelMail_Click(object sender, System.EventArgs e) {
            flag = 0;
            Close();
        }
        #endregion
        #region { On After Cell Change and On Cell Change Events  		}
        /// <summary>
        /// Runs once a cell value is committed and re-checks MailTo or CCTo. ListIndex can index
        /// the table's default view because that view is the grid's data source, including after
        /// the show-valid filter rebinds it. A DBNull value becomes an empty string before the
        /// check.
        /// </summary>
        private void ugrdGrouMailDeta_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e) {
            try {

                if (e.Cell.Column.Key == "MailTo") {
                    if (iCommonLibBridge.IsValidEmailAddress(e.Cell.Value.ToString()) == false) {
                        getMailDataSet.Tables[0].DefaultView[e.Cell.Row.ListIndex].Row.SetColumnError("MailTo", "Invalid E-MailID");
                    }
                    else {
                        getMailDataSet.Tables[0].DefaultView[e.Cell.Row.ListIndex].Row.SetColumnError("MailTo", "");
                    }
                }

                // CCTo is checked only here, on commit. The keystroke handler below covers MailTo
                // and the tick box.
                if (e.Cell.Column.Key == "CCTo") {
                    if (iCommonLibBridge.IsValidEmailAddress(e.Cell.Value.ToString()) == false) {
                        getMailDataSet.Tables[0].DefaultView[e.Cell.Row.ListIndex].Row.SetColumnError("CCTo", "Invalid E-MailID");
                    }
                    else {
                        getMailDataSet.Tables[0].DefaultView[e.Cell.Row.ListIndex].Row.SetColumnError("CCTo", "");
                    }
                }
            }
            catch (Exception generalException) {
                ProcessError(generalException, HandlerBahaviourType.DisplayAndLogError);
            }
        }

        /// <summary>
        /// Fires while a cell is being edited, before its value is committed. Rows with a ListIndex
        /// below zero have no table row behind them, such as the filter row added in
        /// AssignDataSourceToGrid, so they are skipped.
        /// </summary>
        private void ugrdGrouMailDeta_CellChange(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e) {
            DataTable dtEmail;
            bool isUnchecked = false;
            try {
                dtEmail = getMailDataSet.Tables[0];

                #region Mail to validation

                if (e.Cell.Column.Key == "MailTo" && e.Cell.Row.ListIndex >= 0) {
                    // Runs on each keystroke with the editor's trimmed text, as Value still holds
                    // the committed address. AfterCellUpdate checks the committed value again untrimmed.
                    if (iCommonLibBridge.IsValidEmailAddress(e.Cell.Text.Trim()) == false) {
                        getMailDataSet.Tables[0].DefaultView[e.Cell.Row.ListIndex].Row.SetColumnError("MailTo", "Invalid E-MailID");
                    }
                    else {
                        getMailDataSet.Tables[0].DefaultView[e.Cell.Row.ListIndex].Row.SetColumnError("MailTo", "");
                    }
                }
                #endregion

                #region Selection check box

                if ((e.Cell.Column.Key == "chkbox" && e.Cell.Row.ListIndex >= 0)) {
                    // Text holds the tick being made; Value is still the one before it.
                    isUnchecked = !Convert.ToBoolean(e.Cell.Text);
                    // Unchecking a row clears its MailTo error, as a row that will not be sent needs
                    // no address, and ticking it again checks its MailTo once more. A CCTo error stays set.
                    if ((isUnchecked && dtEmail.DefaultView[e.Cell.Row.ListIndex].Row.HasErrors)) {
                        dtEmail.DefaultView[e.Cell.Row.ListIndex].Row.SetColumnError("MailTo", "");
                    }
                    else if (!isUnchecked && iCommonLibBridge.IsValidEmailAddress(Convert.ToString(dtEmail.DefaultView[e.Cell.Row.ListIndex]["MailTo"]).Trim()) == false) {
                        dtEmail.DefaultView[e.Cell.Row.ListIndex].Row.SetColumnError("MailTo", "Invalid E-MailID");
                    }
                }
                #endregion
            }
            catch (Exception generalException) {
                ProcessError(generalException, HandlerBahaviourType.DisplayAndLogError);
            }
        }
        #endregion
        #region { Events of the form	    }
        /// <summary>
        /// Runs unless a send has completed. OK rolls back changes made to the table since its last
        /// AcceptChanges and exposes the whole table through SendMailData. Cancel stops the close
        /// and keeps the form open.
        /// </summary>
        private void GetMailID_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            if (flag == 0) {
                switch (UltraMessageBox.Show("Are you sure you want to close this window ?", applicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information)) {
                    case DialogResult.OK:
                        getMailDataSet.Tables[0].RejectChanges();
                        mailData = getMailDataSet.Tables[0];
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }
        #endregion

        #region "=====> Control Events"
        /// <summary>
        /// Sets the tick on every row that passes the grid's filter row and is not a group-by row,
        /// so hidden rows keep their current state. The box caption then switches to the opposite
        /// action.
        /// </summary>
        private void uchkSelectAllMail_CheckedChanged(object sender, System.EventArgs e) {
            UltraGridRow[] filteredRows = null;
            try {
                filteredRows = ugrdGrouMailDeta.Rows.GetFilteredInNonGroupByRows();
                foreach(UltraGridRow row in filteredRows) {
                        row.Cells["chkbox"].Value = uchkSelectAllMail.Checked;
                }
                
                if(uchkSelectAllMail.Checked == true) {
                    uchkSelectAllMail.Text = "Deselect All";
				}
				else {
                    uchkSelectAllMail.Text = "Select All";
				}
            }
            catch(Exception generalException) {
                ProcessError(generalException, HandlerBahaviourType.DisplayAndLogError);
            }
        }
        #endregion

        #region "==========> Form Events"

        #region "===========> private void uchkShowValidCustomers_CheckedChanged(object sender, System.EventArgs e)"
        /// <summary>
        /// Filters the table's default view to rows with a MailTo or CCTo, or clears that filter,
        /// then rebinds so the column layout is applied again. Ticks live in the table, so rows
        /// hidden by the filter keep them.
        /// </summary>
        private void uchkShowValidCustomers_CheckedChanged(object sender, System.EventArgs e) {
            if (uchkShowValidCustomers.Checked) {
                getMailDataSet.Tables[0].DefaultView.RowFilter = "(MailTo IS NOT NULL AND MailTo <> '') OR (CCTo IS NOT NULL AND CCTo <> '')";
            }
            else { 
                getMailDataSet.Tables[0].DefaultView.RowFilter = "";
            }
            AssignDataSourceToGrid(getMailDataSet.Tables[0].DefaultView);
        }
        #endregion

        #region "=========> private void GetMailID_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)"

        /// <summary>
        /// Close goes through the Closing handler, so Escape asks for the same confirmation as
        /// Cancel.
        /// </summary>
        private void GetMailID_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            //TO CLOSE THE FORM IF THE USER ENTERS ESC KEY.
            if (e.KeyCode == Keys.Escape) {
                Close();
            }
        }

        #endregion

        #region "===========> private void GetMailID_Load(object sender, System.EventArgs e)"
        private void GetMailID_Load(object sender, System.EventArgs e) {
        }
        #endregion

        #endregion

        #region { Public attributes of this class }
        /// <summary>
        /// Read after the form closes. It holds the ticked rows when a send completed; otherwise it
        /// holds the whole table with changes rolled back.
        /// </summary>
        public System.Data.DataTable SendMailData
		{
			get{return this.mailData;}
		}
		/// <summary>
		/// Filters the Groups in Grid
		/// </summary>
		public System.Data.DataView SelectedCustomers
		{
			// Read by both GetMaildata overloads, which also set its Sort to GrouID.
			set{this.dvSelectedCustomer = value;}
		}
		/// <summary>
		/// Filters the Distributors
		/// </summary>
		public System.Data.DataView SelectedDistributor
		{
			set{this.dvDistributor = value;}
		}
		/// <summary>
		/// Filters the Branches
		/// </summary>
		public System.Data.DataView SelectedBranches
		{
			set{this.dvBranches = value;}
		}
		/// <summary>
		/// Filters the Sales Channels
		/// </summary>
		public System.Data.DataView SelectedSalesChannels
		{
			set{this.dvSalesChannel = value;}
		}
		#endregion
	}
}
