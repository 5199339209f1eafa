/*
 * Shows an admin grid of dealers with their referral counters, and lets the admin run a referral
 * payout for one dealer and set the next payout date. The grid is filled either from the full
 * dealer list or from a keyword search, and a ViewState "search" flag records which one was used
 * last. Paging and row commands check that flag so they reload the same source. Each row's Clear
 * button gets a client-side script that either asks for confirmation or blocks the postback,
 * depending on the row's amount and referral count. The next payout date is read into a label on
 * first load and again after every date update.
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
	/// Summary description for dealers.
	/// </summary>
	public class dealers_refferal : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid dgMembers;
		protected System.Web.UI.WebControls.TextBox txtKeyWord;
		protected System.Web.UI.WebControls.ImageButton ibtnGo;
		protected System.Web.UI.WebControls.Label lblNextPayout;
		protected System.Web.UI.WebControls.TextBox txtNextPayout;
		protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
		/// <summary>
		/// Rebuilt on every bind from a fresh query result, so it never carries data from one
		/// request to the next.
		/// </summary>
		private System.Data.DataView dv;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// The search flag is reset only here, on first load; after that it stays set once
				// any search has run.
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

				GetPayoutDate();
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
			this.ibtnGo.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.dgMembers.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMembers_ItemCommand);
			this.dgMembers.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMembers_PageIndexChanged);
			this.dgMembers.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgMembers_SortCommand);
			this.dgMembers.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMembers_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void BindMembers(string SortExpression)
		{
			clsMember objMember = new clsMember();
			dv=objMember.GetAllMembersWithRefferal().Tables[0].DefaultView;	
			// An empty sort expression leaves the rows in the order the query returned them.
			dv.Sort = SortExpression;
			dgMembers.DataSource = dv;
			dgMembers.DataBind(); 

			// Items counts only the rows on the current grid page.
			if (dgMembers.Items.Count == 0)
				lblMessage.Text = "There are no Dealers";
			
			objMember.dbclose();
			objMember=null;
		}
		private void dgMembers_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Sorting always uses the full dealer list, even while a search result is showing.
			BindMembers(e.SortExpression);
		}


		
		private void dgMembers_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//Clear payout counters -- Refferal
			if(e.CommandName=="Clear")
			{
				clsMember objMember = new clsMember();
				// The command argument must be an integer member id; int.Parse throws otherwise.
				objMember.IntMemberId=int.Parse(e.CommandArgument.ToString());
				int result = objMember.RefferalPayOut();

				objMember.dbclose();
				objMember=null;

				// Steps the grid back one page before rebinding, for example from page index 2 to
				// 1; page index 0 stays at 0.
				dgMembers.CurrentPageIndex = dgMembers.CurrentPageIndex > 0 ? dgMembers.CurrentPageIndex-1:0;

				lblMessage.Visible=true;
				if(result==0)
				{
					lblMessage.Text="Payout generated successfully.";
				}
				else
				{
					lblMessage.Text ="Failed to generate payout.";
				}
			}


			// Rebinds from whichever source the search flag records. Rebinding passes no sort
			// expression, so any sort order is dropped.
			if(ViewState["search"]!=null)
				AdminMemberSearch();
			else
				BindMembers("");
		}

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lblMessage.Text="";
			// Page index is reset so a shorter result set is not shown at a page index past its
			// end.
			dgMembers.CurrentPageIndex = 0;
			AdminMemberSearch();
		}
		
		private void AdminMemberSearch()
		{
			ViewState["search"]="search";
			clsAdmin objAdmin = new clsAdmin();
			// With an empty keyword VcKeyWord is left unset.
			if(txtKeyWord.Text!="")
				objAdmin.VcKeyWord= txtKeyWord.Text;
			dv = objAdmin.AdminMembersSearchWithRefferal().Tables[0].DefaultView;	
			dgMembers.DataSource = dv;
			dgMembers.DataBind();

			if(dgMembers.Items.Count==0)
				lblMessage.Text="There are no Members";
			objAdmin.dbclose();
			objAdmin=null;
		}

		private void dgMembers_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgMembers.CurrentPageIndex = e.NewPageIndex;
			if(ViewState["search"]!=null)
				AdminMemberSearch();
			else
				BindMembers("");
		}

		private void dgMembers_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				ImageButton ibtnD = (ImageButton)e.Item.FindControl("ibtnDelete");
				Label lblAmt = (Label)e.Item.FindControl("lblAmount");
				
				HyperLink hlnkRef = (HyperLink)e.Item.FindControl("hlnkTotalRef");
				// The payout rule is amount above 300 or referral count above 15. For example, 350
				// and 4 gives the confirm prompt, while 300 and 15 gives the alert and returns
				// false, which cancels the postback.
				if(System.Convert.ToInt32(lblAmt.Text)>300  || System.Convert.ToInt32(hlnkRef.Text)>15)
					ibtnD.Attributes["onclick"]="javascript:return confirm('Are you sure you want to Clear Counters(Payout) this Dealer?')";
				else
					ibtnD.Attributes["onclick"]="javascript: alert('Payout conditions are not satisfied.'); return false; ";


				// The "$" is added only after the numeric test above, because that test parses
				// this same text as an integer.
				lblAmt.Text="$"+System.Convert.ToInt32(lblAmt.Text);
			}
		}

		private void GetPayoutDate()
		{
			clsAdmin objAdmin = new clsAdmin();
			System.Data.SqlClient.SqlDataReader dr=objAdmin.GetPayoutDate();
	
			if(dr.HasRows)
			{
				while(dr.Read())
				{
					// If several rows come back, the label keeps the last non-null date.
					if(dr["dtNextPayoutDate"] != System.DBNull.Value)
						lblNextPayout.Text=dr["dtNextPayoutDate"].ToString();
				}
				dr.Close();
			}	
			
			objAdmin.dbclose();
			objAdmin=null;			
		}

		private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			clsAdmin objAdmin = new clsAdmin();
			try
			{
				// Text that is not a valid date throws here, and the catch below shows the error
				// message instead.
				objAdmin.DtDate=System.Convert.ToDateTime(txtNextPayout.Text);
				if(objAdmin.InsertUpdatePayoutDate()==0)
					lblMessage.Text="Payout date updated Successfully";
				else
					lblMessage.Text="Failed to edit payout date";

				objAdmin.dbclose();
				objAdmin=null;

			}
			catch
			{
				lblMessage.Text=" Enter valid date";
			}

			// Runs whether or not the update worked, so the label shows the date currently stored.
			GetPayoutDate();
		}

	}
}
