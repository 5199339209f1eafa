/*
 * Shows the signed-in member's messages in a grid that can be paged and sorted, and lets the
 * member delete one. The member id comes from the "mid" cookie. The sort column and direction are
 * kept in two hidden inputs so they survive postbacks. Page_Load sets defaults and binds once; the
 * sort, paging and delete handlers change state and then call BindMyMessages again.
 */
#region Using directives

using System;
using System.Web.Security;
using System.Web;

using System.ComponentModel;
using System.Text.RegularExpressions;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


#endregion

namespace Classic 
{
	/// <summary>
	///	Summary description for my_messagecenter.
	/// </summary>
	public class members_my_messagecenter : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgMessages;
		/// <summary>
		/// SortCommand writes these hidden inputs and BindMyMessages reads them.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden	hidSortField;
        protected System.Web.UI.HtmlControls.HtmlInputHidden	hidSortOrder;
        protected System.Web.UI.WebControls.Label lblMessage;
		
        /*************************************************************/

		/* Function Name : BindMyMessages 
		* Description   : Load the member's messages into the datagrid
		/*************************************************************/

		private void BindMyMessages(string orderby)
		{
			clsMember CMember = new clsMember();
			// Requires a "mid" cookie that holds an integer.
			CMember.IntMemberId =  System.Convert.ToInt32(Request.Cookies["mid"].Value);
			// Passing "nothing" skips the hidden-field sort, so VcOrderby stays unset.
			if(orderby!="nothing")
			{
				string sortField=((System.Web.UI.HtmlControls.HtmlInputControl) this.hidSortField).Value;
				string sortOrder=((System.Web.UI.HtmlControls.HtmlInputControl) this.hidSortOrder).Value;
				// The sort is used only if the column has just letters, digits, underscores and
				// dots, and the direction is exactly asc or desc. For example, "A.dtDate" with
				// "asc" gives "A.dtDate asc".
				if(sortField!=null && Regex.IsMatch(sortField,"^[A-Za-z0-9_.]+$") && (sortOrder=="asc" || sortOrder=="desc"))
					CMember.VcOrderby=sortField+" "+sortOrder;
			}


			dgMessages.DataSource=CMember.GetMyMessages();
			dgMessages.DataBind();        

			CMember.dbclose();
			CMember=null;

			if(dgMessages.PageCount==1)
			{
				dgMessages.PagerStyle.Visible=false;
			}
		}
		/*************************************************************/

		/* Function Name : dgMessages_ItemCommand
		* Description   : To handle the "Delete" button 
		/*************************************************************/
		private void dgMessages_ItemCommand ( object source,
			System.Web.UI.WebControls.DataGridCommandEventArgs e ) 
		{
			if( e.CommandName == "Delete" ) 
			{
				clsMember objMember=new clsMember();
                objMember.IntMessageId=int.Parse(e.CommandArgument.ToString());
                objMember.IntStatus=3;
				int result=objMember.MessageDelete();
				objMember.dbclose();
				objMember=null;
				// Steps back one page so the grid is not left past its last page after a row is
				// removed: index 2 becomes 1, and index 0 stays 0.
				dgMessages.CurrentPageIndex = ( dgMessages.CurrentPageIndex > 0 ? dgMessages.CurrentPageIndex-1:0);
				BindMyMessages("nothing");
				lblMessage.Visible=true;
				// A result of 0 counts as success. The redirect makes a fresh request, which takes
				// Page_Load's first-load path.
				if(result==0)
				{
					lblMessage.Text="Message is removed from the list";
					Response.Redirect("members_my_messagecenter.aspx");
				}
			}
		
		}
		/*************************************************************/

		/* Function Name : dgMessages_ItemDataBound
		* Description   : To set the "Delete" button alert message
		/*************************************************************/
		private void dgMessages_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item) 
			{
                LinkButton lbn=new LinkButton();
                lbn=(LinkButton)e.Item.FindControl("lbnDelete");
				// Only item and alternating rows carry lbnDelete. The postback to ItemCommand
				// fires only if the user accepts the browser confirm.
				lbn.Attributes.Add("onclick","javascript:return confirm('Are you sure? You want to delete.')");
			}
		}
		private void dgMessages_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new index is applied only within 0 to PageCount. The grid then rebinds using the
			// sort held in the hidden fields.
			if(e.NewPageIndex>=0 && e.NewPageIndex<=dgMessages.PageCount)
			{
				dgMessages.CurrentPageIndex = e.NewPageIndex;
				BindMyMessages("");
			}
		}
		private void dgMessages_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Flips the direction on every click, even when the column changes: asc becomes desc,
			// and any other value becomes asc.
			if (((System.Web.UI.HtmlControls.HtmlInputControl) this.hidSortOrder).Value =="asc")
				((System.Web.UI.HtmlControls.HtmlInputControl) this.hidSortOrder).Value="desc";
				else
				((System.Web.UI.HtmlControls.HtmlInputControl) this.hidSortOrder).Value="asc";

			((System.Web.UI.HtmlControls.HtmlInputControl) this.hidSortField).Value=e.SortExpression;
			BindMyMessages("");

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
			this.dgMessages.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMessages_ItemCommand);
			this.dgMessages.PageIndexChanged += new DataGridPageChangedEventHandler(dgMessages_PageIndexChanged);
			this.dgMessages.SortCommand += new DataGridSortCommandEventHandler(dgMessages_SortCommand);
			this.dgMessages.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMessages_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// On the first request the defaults are stored but not applied, because "nothing"
			// skips ordering.
			if (!Page.IsPostBack)
			{
				((System.Web.UI.HtmlControls.HtmlInputControl) this.hidSortField).Value="A.dtDate";
				((System.Web.UI.HtmlControls.HtmlInputControl) this.hidSortOrder).Value="asc";
				BindMyMessages("nothing");
			}
			}
		
	}
}
