namespace Classic
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// This Screen is for listing the Admins
	/// </summary>
	public class admin_list : System.Web.UI.Page
	{
		/// <summary>
		/// Instance field, so each request has its own value.
		/// dgAdmins_ItemCommand sets it just before DeleteAdmin reads it.
		/// </summary>
		private int intAdmin=0;

		/// <summary>
		/// Calls the function delete admin of clsAdmin
		/// </summary>
		public void DeleteAdmin()
		{
			clsAdmin objAdmin = new clsAdmin();
			objAdmin.IntAdmin = intAdmin;
			// DeleteAdmin returns 0 on success. The list is rebound only then, so the deleted row
			// disappears. On failure the reason from VcErrorMsg is shown instead.
			if(objAdmin.DeleteAdmin() == 0)
			{
				lblMessage.Text = "Admin User Deleted Successfully  ";
				if(dgAdmins.Items.Count == 1 && dgAdmins.CurrentPageIndex > 0)
					dgAdmins.CurrentPageIndex--;
				GetAdminList();
			}
			else
				lblMessage.Text = objAdmin.VcErrorMsg;
			objAdmin.dbclose();
			objAdmin = null;		

		}


		/// <summary>
		/// Calls the delete function
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgAdmins_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)  
		{  
			if(e.CommandName == "Delete")  
			{   
				// Cells[0] must hold the admin id as plain text. A blank or non-numeric cell makes
				// int.Parse throw.
				intAdmin = int.Parse(e.Item.Cells[0].Text);
				DeleteAdmin();    
			}			
		}  

		/// <summary>
		/// Added the dialog box on the ItemDataBound of datagrid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgAdmins_ItemDatabound(object sender, DataGridItemEventArgs e) 
		{
			if ((e.Item.ItemType == ListItemType.Item)||(e.Item.ItemType == ListItemType.AlternatingItem))
			{
				ImageButton btnDelete = (ImageButton)e.Item.FindControl("ibtnDelete");
				// Returning false from confirm cancels the postback, so a declined delete never
				// reaches ItemCommand.
				btnDelete.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete Admin user')"; 
			}	
		}

		/// <summary>
		/// Indexchanged is called
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgAdmins_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{  
			// The new index is set before rebinding. DataBind renders whichever page
			// CurrentPageIndex points to.
			dgAdmins.CurrentPageIndex = e.NewPageIndex;
			GetAdminList();
		}



		/// <summary>
		/// Calls the GetAdminList function of clsAdmin
		/// </summary>
		public void GetAdminList()
		{
			clsAdmin adminList = new clsAdmin();
			
			dv = (adminList.GetAdminList()).Tables[0].DefaultView;
			dgAdmins.DataSource = dv;
			dgAdmins.DataBind();

			// Checked after DataBind. Items holds only the rows of the current page.
			if(dgAdmins.Items.Count == 0)
			{
				lblMessage.Text = "There are no Admins";
				dgAdmins.Visible = false;
			}
			adminList.dbclose();
			adminList=null;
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgAdmins.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgAdmins_ItemCommand);
			this.dgAdmins.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgAdmins_PageChanged);
			this.dgAdmins.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgAdmins_ItemDatabound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>
		/// Calls the GetAdminList function
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{	
			if(!(Page.IsPostBack))
			{
				// The type query value comes from the add and edit pages and only picks the
				// message to show. The list is bound in every case.
				if(Request.QueryString["type"] != null)
				{
					if(Request.QueryString["type"] == "addAdmin")
						lblMessage.Text = "Admin User Added Successfully";
					if(Request.QueryString["type"]=="editAdmin")
						lblMessage.Text ="Admin User Updated Successfully";
				}

				GetAdminList();
			}
		}

		protected System.Web.UI.WebControls.DataGrid dgAdmins;
		protected System.Web.UI.WebControls.Label lblMessage;
		private DataView dv;

	}
}
