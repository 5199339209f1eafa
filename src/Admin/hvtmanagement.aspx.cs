/*
 * Lists HVT records in a paged grid filtered by year, make and model drop-downs, and deletes
 * single records from it. The first request fills the three lists from clsMake and binds the grid
 * with no filter. The model list depends on the selected make and is rebuilt whenever the make
 * changes. BindDataTodgHVT is the one place that queries clsAdmin.AdminHVTManagement with the
 * selected filters; submit, paging and delete each set the page index before calling it. Each list
 * starts with a "Select....." item of value 0, which means no filter.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic.Admin
{
	/// <summary>
	/// Summary description for hvtmanagement.
	/// </summary>
	public class hvtmanagement : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgHVT;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.DropDownList ddlMake;
		protected System.Web.UI.WebControls.DropDownList ddlModel;
		protected System.Web.UI.WebControls.Label lblMessage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
				// Makes must be bound before models, because GetModels reads
				// ddlMake.SelectedIndex; here it is 0, so the model list holds only the
				// placeholder.
				PopulateYears();
				GetMakes();
				GetModels();
				BindDataTodgHVT();
			}
		}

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
			this.ddlMake.SelectedIndexChanged += new System.EventHandler(this.ddlMake_SelectedIndexChanged);
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.dgHVT.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgHVT_ItemCommand);
			this.dgHVT.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgHVT_PageIndexChanged);
			this.dgHVT.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgHVT_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void PopulateYears()
		{
			clsMake objMake = new clsMake();
			SqlDataReader dr = objMake.GetAllIVYears();
			if(dr.HasRows)
			{
				ddlYear.DataSource=dr;
				ddlYear.DataTextField="vcYear";
				ddlYear.DataBind();
			}
			objMake.dbclose();
			objMake=null;
			// Inserted after DataBind, so the placeholder sits first and index 0 means nothing
			// chosen; with no rows it is the only item.
			ddlYear.Items.Insert(0,new ListItem("Select.....","0"));
		}

		private void GetMakes()
		{
			clsMake objMake = new clsMake();
			SqlDataReader dr = objMake.GetAllIVMakes();
			if(dr.HasRows)
			{
				ddlMake.DataSource=dr;
				ddlMake.DataTextField="vcMake";
				ddlMake.DataBind();
			}
			objMake.dbclose();
			objMake=null;
			ddlMake.Items.Insert(0,new ListItem("Select.....","0"));
			// Rebuilds the model list so it matches the freshly bound makes.
			GetModels();
		}

		private void GetModels()
		{
			// Cleared first so models of a previously selected make do not remain; with no make
			// chosen only the placeholder is added.
			ddlModel.Items.Clear();
			if(ddlMake.SelectedIndex>0)
			{
				clsMake objMake = new clsMake();
				// The make is passed by its text, since only DataTextField is set on the list.
				objMake.VcMake=ddlMake.SelectedItem.Text;
				SqlDataReader dr = objMake.GetAllIVModelsforMake();
				if(dr.HasRows)
				{
					ddlModel.DataSource=dr;
					ddlModel.DataTextField="vcModel";
					ddlModel.DataBind();
				}
				objMake.dbclose();
				objMake=null;
			}
			ddlModel.Items.Insert(0,new ListItem("Select.....","0"));
		}

		private void BindDataTodgHVT()
		{
			clsAdmin objAdmin = new clsAdmin();
			// Index 0 is the placeholder, so a filter property is set only for a real choice;
			// unset filters keep clsAdmin's defaults.
			if(ddlYear.SelectedIndex>0)
				objAdmin.VcYear=ddlYear.SelectedItem.Text;
			if(ddlMake.SelectedIndex>0)
				objAdmin.VcMake=ddlMake.SelectedItem.Text;
			if(ddlModel.SelectedIndex>0)
				objAdmin.VcModel=ddlModel.SelectedItem.Text;
			DataSet ds = objAdmin.AdminHVTManagement();
			// Here an IntSuccess of 0 is treated as a successful query.
			if(objAdmin.IntSuccess==0)
			{
				// Example: a filter matching nothing shows "No Records Found." and hides the grid
				// rather than showing an empty one.
				if(ds.Tables[0].Rows.Count > 0)
				{
					dgHVT.DataSource=ds;
					dgHVT.DataBind();

					dgHVT.Visible=true;
				}
				else
				{
					lblMessage.Text="No Records Found.";
					dgHVT.Visible=false;
				}
			}
			else
				lblMessage.Text=objAdmin.VcErrorMsg;

			objAdmin.dbclose();
			objAdmin=null;
		}

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			lblMessage.Text="";
			// Returns to page 0 because the new filter may give fewer pages than the current
			// index, which would then be past the end.
			dgHVT.CurrentPageIndex=0;
			BindDataTodgHVT();
		}

		private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the model list is rebuilt; the grid keeps its old results until Submit is
			// clicked.
			GetModels();
		}

		private void dgHVT_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The query runs again for every page change, since the result set is not kept between
			// requests.
			dgHVT.CurrentPageIndex=e.NewPageIndex;
			BindDataTodgHVT();
		}

		private void dgHVT_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows contain the delete button; header, footer and pager rows would give
			// null from FindControl.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
				((ImageButton)e.Item.FindControl("ibtnDelete")).Attributes.Add("onClick","javascript:return confirm('Are you sure want to delete?');");
		}

		private void dgHVT_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Delete")
			{
				clsAdmin objAdmin = new clsAdmin();
				// The command argument carries the record id; long.Parse throws if it is not
				// numeric.
				objAdmin.IntID=long.Parse(e.CommandArgument.ToString());
				if(objAdmin.AdminHVTManagementDelete()==(int)enumResultType.Success)
				{
					lblMessage.Text="HVT Record Deleted Successfully.";
					objAdmin.dbclose();
					objAdmin=null;
					// Goes back to page 0 because removing the last row of the last page could
					// leave the index past the new end.
					dgHVT.CurrentPageIndex=0;
					BindDataTodgHVT();
				}
				else
				{
					lblMessage.Text=objAdmin.VcErrorMsg;
					objAdmin.dbclose();
					objAdmin=null;
				}
			}
		}
	}
}
