/*
 * Shows the replies of one forum topic in a paged DataGrid whose rows can be edited, updated or
 * deleted. Each handler first sets grid state (edit row, page index) and then calls
 * BindDataTodgForumTopic to reload the rows from clsForum.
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
	public class viewtopic : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgForumTopic;
		protected System.Web.UI.WebControls.Label lblMessage;
	
		/// <summary>
		/// Reads topicid from the query string; int.Parse throws if it is missing or not a number.
		/// </summary>
		private void BindDataTodgForumTopic()
		{
			clsForum Ad=new clsForum();
			Ad.IntForumTopicId=int.Parse(Request.QueryString["topicid"]);
			dgForumTopic.DataSource=Ad.SelectForumRepliesByForumTopicId();
			dgForumTopic.DataBind();
			Ad.dbclose();
			Ad=null;		

		}
		

		private void dgForumTopic_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Edit")
			{
				dgForumTopic.EditItemIndex=e.Item.ItemIndex;
				BindDataTodgForumTopic();
			}
			else if(e.CommandName=="Update")
			{
				clsForum Ad=new clsForum();
				// CommandArgument carries the reply id, and the txtReply TextBox exists only in
				// the row being edited.
				Ad.IntForumReplyId=int.Parse(e.CommandArgument.ToString());
				Ad.VcReply=((TextBox)e.Item.FindControl("txtReply")).Text.Trim();
				// Zero counts as success; any other value keeps the row in edit mode and shows
				// VcErrorMsg without rebinding.
				if(Ad.ForumReplyUpdate()==0)
				{
					dgForumTopic.EditItemIndex=-1;
					lblMessage.Text="Message updated succesfully.";
					Ad.dbclose();
					Ad=null;		
					BindDataTodgForumTopic();
				}
				else
				{
					lblMessage.Text=Ad.VcErrorMsg;
					Ad.dbclose();
					Ad=null;		
				}

			}
			else if(e.CommandName=="Cancel")
			{
				dgForumTopic.EditItemIndex=-1;
				BindDataTodgForumTopic();
			}
			else if(e.CommandName=="Delete")
			{
				clsForum Ad=new clsForum();
				Ad.IntForumReplyId=int.Parse(e.CommandArgument.ToString());
				if(Ad.ForumReplyDelete()==0)
				{
					dgForumTopic.EditItemIndex=-1;
					lblMessage.Text="Message deleted succesfully.";
					// If the deleted reply was the only row on a page after the first, step back a
					// page so the rebind doesn't show an empty page; deleting the single row on
					// index 2 shows index 1.
					if(dgForumTopic.Items.Count==1 && dgForumTopic.CurrentPageIndex>0)
						dgForumTopic.CurrentPageIndex--;
					Ad.dbclose();
					Ad=null;		
					BindDataTodgForumTopic();
				}
				else
				{
					lblMessage.Text=Ad.VcErrorMsg;
					Ad.dbclose();
					Ad=null;		
				}

			}

		}

		private void dgForumTopic_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only display rows get the confirm prompt on the delete button.
			if((e.Item.ItemType==ListItemType.Item)||(e.Item.ItemType==ListItemType.AlternatingItem))
				((ImageButton)e.Item.FindControl("ibtnDelete")).Attributes.Add("onClick","javascript: return confirm('Are you sure want to delete this Message?');");	
		}

		private void dgForumTopic_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgForumTopic.CurrentPageIndex=e.NewPageIndex;
			BindDataTodgForumTopic();
		}
	

		private void InitializeComponent()
		{    
			this.dgForumTopic.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgForumTopic_PageIndexChanged);
			this.dgForumTopic.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgForumTopic_ItemCommand);
			this.dgForumTopic.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgForumTopic_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request leaves the grid's view state intact, so row
			// commands and paging events can fire.
			if(!Page.IsPostBack)
				BindDataTodgForumTopic();
		}		
	}
}
