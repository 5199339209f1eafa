/*
 * Shows the member's messages in a paged, sortable grid and lets them delete one. The member id
 * comes from the "mid" cookie, and the sort column and direction are kept in two hidden fields so
 * they survive postbacks. Page_Load sets the default sort and binds on the first request. The
 * sort, page and delete handlers each update state and then rebind through BindMyMessages.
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
	public class dealers_my_messagecenter : Page
	{
		protected DataGrid dgMessages;
		protected HtmlInputHidden hidSortField;
		protected HtmlInputHidden hidSortOrder;
		protected System.Web.UI.WebControls.Label lblMessage;

		private void BindMyMessages(string orderby)
		{
			clsMember objMember = new clsMember();
			objMember.IntMemberId=System.Convert.ToInt32(Request.Cookies["mid"].Value);
			// Only the first load passes "nothing", which leaves the sort order unset; other
			// callers pass "" so the hidden-field sort is applied.
			if(orderby!="nothing")
				objMember.VcOrderby=GetSafeSortField(hidSortField.Value) + " " + (hidSortOrder.Value=="desc"?"desc":"asc") ;
		
			dgMessages.DataSource=objMember.GetMyMessages();
			dgMessages.DataBind();
			
			objMember.dbclose();
			objMember = null;
			if(dgMessages.PageCount==1)
				dgMessages.PagerStyle.Visible=false;
		}

		/// <summary>
		/// The field is joined into the order-by text, so only letters, digits, underscores and
		/// dots pass. An empty value or any other character falls back to "A.dtDate". For example,
		/// "dtDate desc" contains a space and falls back.
		/// </summary>
		private string GetSafeSortField(string field)
		{
			if(field==null || field.Length==0)
				return "A.dtDate";
			foreach(char c in field)
			{
				if(!char.IsLetterOrDigit(c) && c!='_' && c!='.')
					return "A.dtDate";
			}
			return field;
		}


		private void dgMessages_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Delete")
			{
				clsMember objMember = new clsMember();
				objMember.IntMessageId=int.Parse(e.CommandArgument.ToString());
				objMember.IntStatus=3;
				int returnValue=objMember.MessageDelete();
				objMember.dbclose();
				objMember = null;
				// Steps back one page before rebinding, never going below 0. For example, index 2
				// becomes 1.
				dgMessages.CurrentPageIndex=dgMessages.CurrentPageIndex>0?dgMessages.CurrentPageIndex-1:0;
				BindMyMessages("");
				lblMessage.Visible=true;
				// Only a return of 0 redirects to a fresh load, which resets sort and paging.
				if(returnValue==0) 
				{
					lblMessage.Text="Message is removed  ";
					Response.Redirect("dealers_my_messagecenter.aspx");
				}
			}

		}


		private void dgMessages_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item) 
			{
				LinkButton lb = new LinkButton();
				lb = (LinkButton)e.Item.FindControl("lbnDelete");
				// If the user cancels the dialog it returns false, so the delete postback never
				// fires.
				lb.Attributes.Add("onclick", "javascript:return confirm('Are you sure? You want to delete.')");
				
			}
		}

		private void dgMessages_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			if (e.NewPageIndex >= 0 && e.NewPageIndex <= dgMessages.PageCount) 
			{
				dgMessages.CurrentPageIndex = e.NewPageIndex;
				BindMyMessages("");
			}
		}

		private void dgMessages_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Each click flips the direction, even when a different column is clicked.
			if(hidSortOrder.Value=="asc")
				hidSortOrder.Value="desc";
			else
				hidSortOrder.Value="asc";
	
			hidSortField.Value=e.SortExpression;
			BindMyMessages("");
		}


		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			dgMessages.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(dgMessages_ItemCommand);
			dgMessages.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(dgMessages_PageIndexChanged);
			dgMessages.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgMessages_SortCommand);
			dgMessages.ItemDataBound+=new DataGridItemEventHandler(dgMessages_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.Cookies ["mid"]!=null && Request.Cookies["mid"].Value.Length>0 && Request.Cookies ["intPlanType"]!=null && Request.Cookies["intPlanType"].Value=="5")
				Response.Redirect("thankyou.aspx?type=trial");
			if(!Page.IsPostBack)
			{
				hidSortField.Value="A.dtDate";
				hidSortOrder.Value="asc";
				BindMyMessages("nothing");
			}
		}
	}
}
