namespace Classic.valbeVo {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;

	/// <summary>
	///		Summary description for Report_ExpireAds.
	/// </summary>
	public class Report_ExpireAds : System.Web.UI.Page {
		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.DropDownList ddlMember;
		protected System.Web.UI.WebControls.DataGrid dgAds;
		protected System.Web.UI.WebControls.ImageButton ibtnFrmDate;
		protected System.Web.UI.WebControls.Button ibtnSubmit;
		protected System.Web.UI.WebControls.ImageButton ibtnToDate;
		protected System.Web.UI.WebControls.Calendar idFrmDate;
		protected System.Web.UI.WebControls.Calendar idToDate;
		protected System.Web.UI.WebControls.Label lblDtMsg;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Panel pnlItems;
		protected System.Web.UI.WebControls.TextBox txtFrmDate;
		protected System.Web.UI.WebControls.TextBox txtToDate;

		#region "BindMemberAds"
		// ***************************************************
		// Function Name: BindMemberAds
		// Purpose: This function is used to bind the details of the Ads to the dataGrid
		// Created On: 02-Jul-2005
		// ***************************************************
		private void BindMemberAds()
		{
			clsAdTitle obj = new clsAdTitle();
			// Item 0 is the "Select Member/Dealer" entry with value 0, so no member chosen is sent
			// as 0.
			obj.IntMemberId = Convert.ToInt32(ddlMember.SelectedItem.Value);
			// An empty From date is sent as null in VcCriteria, so that bound is left open.
			if(txtFrmDate.Text.ToString() != "")
				obj.VcCriteria = txtFrmDate.Text.ToString();
			else
				obj.VcCriteria = null;
			// An empty To date is sent as null in VcCaption, so that bound is left open.
			if(txtToDate.Text.ToString() != "")
				obj.VcCaption = txtToDate.Text.ToString();
			else
				obj.VcCaption = null;

			dgAds.DataSource = obj.GetAllAdsByExpDate();
			dgAds.DataBind();
			// With no ads the panel holding the grid is hidden as well.
			if(this.dgAds.Items.Count==0) 
			{
				lblMsg.Text="There are no Ads";
				this.pnlItems.Visible=false;
				this.dgAds.Visible = false;
			}
			else 
			{
				lblMsg.Text = "";
				this.dgAds.Visible=true;
				this.pnlItems.Visible=true;
			}
			obj.dbclose();
			obj = null;
		}
		#endregion
		#region "BindMembers"
		// ***************************************************
		// Function Name: BindMembers
		// Purpose: This function is used to bind the Members to the ddlmember dropdown
		// Created On: 02-Jul-2005
		// ***************************************************
		private void BindMembers()
		{
			clsMember obj = new clsMember();
			ddlMember.DataSource = obj.GetAllMembersWithAds();
			ddlMember.DataTextField = "vcUsername";
			ddlMember.DataValueField = "intMemberId";
			ddlMember.DataBind();
			obj.dbclose();
			obj = null;
			// The prompt is inserted after DataBind, since binding would replace any items added
			// before it.
			ddlMember.Items.Insert(0, new ListItem("Select Member/Dealer", "0"));
		}
		#endregion

		#region " Export Data to EXCEL. "
		// ******************************************************
		// Function Name: btnExport_Click.
		// Purpose: This function is used for exporting Members ads to excel
		// Created On: 02-07-05
		// ******************************************************
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			DataSet ds = new DataSet();
			clsAdTitle objAd = new clsAdTitle();
			// The export reads the current dropdown and text boxes, not the values the grid was
			// last bound with.
			objAd.IntMemberId = Convert.ToInt32(ddlMember.SelectedItem.Value);
			if(txtFrmDate.Text.ToString() != "")
				objAd.VcCriteria = txtFrmDate.Text.ToString();
			else
				objAd.VcCriteria = null;
			if(txtToDate.Text.ToString() != "")
				objAd.VcCaption = txtToDate.Text.ToString();
			else
				objAd.VcCaption = null;
			ds = objAd.GetAllAdsByExpDate();
			objAd.dbclose();
			objAd = null;
			// Export runs only when the first table has rows.
			if (ds.Tables[0].Rows.Count>0)
				ExportDataSetToExcel(ds, "ExpiringAdsReport.xls");
		}

		/// <summary>
		/// Sets appropriate Headers.
		/// </summary>
		/// <param name="ds">Dataset to binded to Page.</param>
		/// <param name="filename">contains the excel file name.</param>
		public static void ExportDataSetToExcel(DataSet ds, string filename)
		{
			HttpResponse response=HttpContext.Current.Response;
			
			response.Clear();
			response.Charset="";
			response.ContentType="application/vnd.ms-excel";
			response.AddHeader("Content-Disposition", "attachment;filename=\"" + filename + "\"");
			using (System.IO.StringWriter sw=new System.IO.StringWriter())
			{
				using (HtmlTextWriter htw=new HtmlTextWriter(sw))
				{
					//  Create a grid to hold the data
					DataGrid dgList = new DataGrid();
					dgList.DataSource = ds.Tables[0];
					dgList.DataBind();
					//  Render the datagrid
					dgList.RenderControl(htw);
					response.Write(sw.ToString());
					// End aborts the request so no page markup follows the table.
					response.End();
				}
			}
		}

		#endregion

		#region "dgAds_PageIndexChanged"
		// ***************************************************
		// Function Name: dgAds_PageIndexChanged
		// Purpose: This function is used to go to the next page
		// Created On: 02-Jul-2005
		// ***************************************************
		private void dgAds_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.dgAds.CurrentPageIndex=e.NewPageIndex;
			this.BindMemberAds();
		}
		#endregion

		#region "ibtnSubmit_Click"
		// ***************************************************
		// Function Name: ibtnSubmit_Click
		// Purpose: This function is used to validate the date details and bindmember details
		// Created On: 02-Jul-2005
		// ***************************************************
		private void ibtnSubmit_Click(object sender, System.EventArgs e)
		{
			// The page index is reset before binding so a smaller result does not leave the grid
			// past its last page.
			dgAds.CurrentPageIndex = 0;
			lblDtMsg.Text = "";
			if((txtFrmDate.Text.ToString() != "") && (txtToDate.Text.ToString() !="")) 
			{
				DateTime fromdt, todt;
				try
				{
					fromdt = Convert.ToDateTime(txtFrmDate.Text);
					todt = Convert.ToDateTime(txtToDate.Text);
				}
				catch(FormatException)
				{
					// An unreadable date is treated like a reversed range.
					fromdt = DateTime.MaxValue;
					todt = DateTime.MinValue;
				}
				// A reversed range clears both dates, but binding still runs below with the
				// cleared fields.
				if(fromdt > todt)
				{
					lblDtMsg.Text = "Select proper range of date";
					lblMsg.Text = "";
					txtFrmDate.Text = "";
					txtToDate.Text = "";
					SetFocus();
				}
				else
					lblDtMsg.Text = "";
			}
			// Binding runs even when one or both dates are empty, which leaves those bounds open.
			this.BindMemberAds();
		}
		#endregion

		#region "SetFocus"
		// ***************************************************
		// Function Name: SetFocus
		// Purpose: This function is used to set focus of the cursor to the respective field
		// Created On: 02-Jul-2005
		// ***************************************************
		private void SetFocus()
		{
			// This builder's script is never written to the page, so the call does not move focus.
			StringBuilder strScript = new StringBuilder();
			strScript.Append("\r\n<script language='JavaScript'>\r\n"); 
			strScript.Append("<!--\r\n");
			strScript.Append("function SetFocus()\r\n");
			strScript.Append("{\r\n");
			strScript.Append("\tdocument.getElementByID");
			
			Control FocusCtrl = (Control)(this.Page).FindControl("txtFrmDate");
			strScript.Append("['");
			strScript.Append(FocusCtrl.UniqueID);
			strScript.Append("'].focus();"); 
			strScript.Append("return false;\r\n");
			strScript.Append("}\r\n");
			strScript.Append("// -->\r\n");
			strScript.Append("</script>");
		}
		#endregion

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtnSubmit.Click += new System.EventHandler(this.ibtnSubmit_Click);
			this.dgAds.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgAds_PageIndexChanged);
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region "Page_Load"
		// ***********************************************
		// Function Name: Page_Load
		// Purpose: Initial page load Events
		// ***********************************************
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// Members are bound first so the dropdown has its value 0 prompt before the ads
				// are bound.
				this.BindMembers();
				this.BindMemberAds();
			}
		}
		#endregion
	}
}
