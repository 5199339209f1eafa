/*
 * Lists the members or ads linked to one dealer, whose id comes from the "mid" query string. An
 * optional "type" value of 1, 2 or 3 narrows the list to ads, sign-ups or the intHvt flag. The
 * Clear row command runs the referral payout for the id in that row and then reloads the list.
 * Sorting, paging and commands all rebuild the grid through the same bind method.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic.valbeVo
{
	/// <summary>
	/// Summary description for dealers_memberslist.
	/// </summary>
	public class dealers_refferal_memberslist : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid dgMembers;
		private System.Data.DataView dv;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// This flag is never read elsewhere in this page.
				ViewState["search"]=null;
				lblMessage.Text="";
				if(Request.QueryString["status"]!=null)
				{
					if(Request.QueryString["status"]=="sma")
						lblMessage.Text="Dealer added Successfully";
					if(Request.QueryString["status"]=="smu")
						lblMessage.Text="Dealer Profile updated Successfully";
				}
				BindMembers("");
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dgMembers.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMembers_ItemCommand);
			this.dgMembers.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMembers_PageIndexChanged);
			this.dgMembers.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgMembers_SortCommand);
			this.dgMembers.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMembers_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindMembers(string SortExpression)
		{
			clsAdTitle objAd = new clsAdTitle();
			// The "mid" parameter is required: without it, ToString on the null value throws.
			objAd.IntMemberId=Convert.ToInt32(Request.QueryString["mid"].ToString());

			if(Request.QueryString["type"]!=null)
			{
				if(Request.QueryString["type"]=="1")
					objAd.Vcwhere=" intAD=1 ";
				if(Request.QueryString["type"]=="2")
					objAd.Vcwhere=" intSignUp=1 ";
				if(Request.QueryString["type"]=="3")
					objAd.Vcwhere=" intHvt=1 ";
			}

			dv=objAd.GetMembersOrAdWithRefferal().Tables[0].DefaultView;	
			dv.Sort = SortExpression;
			dgMembers.DataSource = dv;
			dgMembers.DataBind(); 

			if (dgMembers.Items.Count == 0)
			{	
				lblMessage.Text = "There are no matching results";
				// An empty result hides the grid and shows only the message.
				dgMembers.Visible=false;
			}
			objAd.dbclose();
			objAd=null;
		}

		private void dgMembers_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			BindMembers(e.SortExpression);
		}



		private void dgMembers_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Clear")
			{
				clsMember objMember = new clsMember();
				objMember.IntMemberId=int.Parse(e.CommandArgument.ToString());
				int result = objMember.RefferalPayOut();
	
				objMember.dbclose();
				objMember=null;

				// Moves back one page (page index 0 stays at 0) before the rebind below.
				dgMembers.CurrentPageIndex = dgMembers.CurrentPageIndex > 0 ? dgMembers.CurrentPageIndex-1:0;

				lblMessage.Visible=true;
				if(result==0)
				{
					lblMessage.Text="Counter is set to zero.(Payout generated successfully.)";
				}
				else
				{
					lblMessage.Text ="Failed to generate payout.";
				}
			}
					
			// Rebinds after any command, not only Clear, and passes no sort expression, so the
			// sort order is reset.
			BindMembers("");
		}

		private void dgMembers_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgMembers.CurrentPageIndex = e.NewPageIndex;
			// Sort order is not kept when paging.
			BindMembers("");
		}

		private void dgMembers_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		}



	}
}
