/*
 * Lists contacts in a paged grid and lets an admin delete them. The grid is filled only on the
 * first request. The paging and delete handlers change the page index or remove a row and then
 * call FillGrid again, so the grid shows the new state. Each data call uses a new clsGeneral
 * object and closes it with dbclose when done.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for Contactus.
	/// </summary>
	public class Contactus : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgContacts;
		protected System.Web.UI.WebControls.Label lblMessage;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On postback the grid is rebuilt from view state, and the event handlers call
			// FillGrid themselves after changing data.
			if(!IsPostBack)
				FillGrid();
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
			this.dgContacts.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgContacts_ItemCommand);
			this.dgContacts.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgContacts_PageIndexChanged);
			this.dgContacts.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgContacts_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		public void FillGrid()
		{
			clsGeneral objGeneral = new clsGeneral();
			dgContacts.DataSource =objGeneral.ContactList() ;
			dgContacts.DataBind();
			
			if(dgContacts.Items.Count==0)
			{
				lblMessage.Text="There are no records.";
				dgContacts.Visible=false;
			}
			objGeneral.dbclose();
			objGeneral=null;
		}

		private void dgContacts_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Clears a message left by an earlier delete, which the label's view state would
			// otherwise keep showing.
			lblMessage.Text="";
			dgContacts.CurrentPageIndex=e.NewPageIndex;
			FillGrid();
		}

		private void dgContacts_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Delete")
			{
				clsGeneral objGeneral = new clsGeneral();
				objGeneral.IntContactID=Convert.ToInt32(e.CommandArgument);
				// A return of 0 counts as success; any other value shows the VcErrorMsg text from
				// the same object instead.
				if(objGeneral.ContactsDeleteByID()==0)
				{
					lblMessage.Text="Contact deleted successfully.";
					// Deleting the only row on a page after the first would leave the index past
					// the last page once the grid is rebound, so it steps back one page first.
					if(dgContacts.Items.Count==1 && dgContacts.CurrentPageIndex>0)
						dgContacts.CurrentPageIndex--;
					objGeneral.dbclose();
					objGeneral=null;
				}
				else
				{
					lblMessage.Text=objGeneral.VcErrorMsg;
					objGeneral.dbclose();
					objGeneral=null;
				}
				FillGrid();
			}
		}

		private void dgContacts_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				ImageButton ibtnDelete = (ImageButton) e.Item.FindControl("ibtnDelete");
				// Returning the confirm result from onclick cancels the postback, and so the
				// delete, when the user declines.
				ibtnDelete.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete Contact')";
			}
		}
	}
}
