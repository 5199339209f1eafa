/*
 * Shows all coupon codes in a paged grid with a delete button on each row. On the first load, a
 * status value in the query string picks an upload message. BindCouponCodes is the only place that
 * loads and binds data. The delete and paging handlers adjust state and then call it again. Each
 * load uses a new clsMember, which is closed with dbclose right after binding.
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
	/// Summary description for CouponCodes_list.
	/// </summary>
	public class CouponCodes_list : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgCouponCodes;
		protected System.Web.UI.WebControls.Label lblMessage;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				// Only "all" and "some" produce a message; any other status value leaves the label
				// empty.
				if(Request.QueryString["status"] != null)
				{
					if(Request.QueryString["status"] == "all")
						lblMessage.Text = "Coupons uploaded Successfully";
					if(Request.QueryString["status"] == "some")
						lblMessage.Text = "Coupons are uploaded successfully except unwanted data";
				}
				BindCouponCodes();
			}
		}

		private void BindCouponCodes()
		{
			clsMember objMember  = new clsMember();
			dgCouponCodes.DataSource = objMember.GetAllCoupons();
			dgCouponCodes.DataBind();
			objMember.dbclose();
			objMember=null;
			// This check can run after dbclose because the grid already holds the bound rows.
			if(dgCouponCodes.Items.Count == 0)
			{
				lblMessage.Text = "There are no Coupon Codes";
				dgCouponCodes.Visible = false;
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
			this.dgCouponCodes.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCouponCodes_ItemCommand);
			this.dgCouponCodes.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgCouponCodes_PageIndexChanged);
			this.dgCouponCodes.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgCouponCodes_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgCouponCodes_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Delete")
			{
				clsMember objMember = new clsMember();
				// The coupon is identified by its code string from the button's CommandArgument,
				// not by a numeric ID.
				objMember.VcCouponCode = e.CommandArgument.ToString();
				objMember.IntStatus=0;
				int result = objMember.CouponDelete();
				// A return of 0 means success; for any other result no message is set and the grid
				// is simply rebound.
				if(result==0)
					lblMessage.Text = "Coupon deleted successfully  ";
				// Steps back only after a successful delete of the single row on a page after the
				// first. For example, with 3 pages and one row on index 2, the delete leaves 2
				// pages and the index becomes 1.
				if(result == 0 && dgCouponCodes.Items.Count == 1 && dgCouponCodes.CurrentPageIndex > 0)
					dgCouponCodes.CurrentPageIndex--;
				BindCouponCodes();
			}
		}

		private void dgCouponCodes_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				ImageButton ibtnDelete = (ImageButton) e.Item.FindControl("ibtnDelete");
				// Returning false from confirm stops the postback when the user cancels.
				ibtnDelete.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete this Coupon')";
			}
		}

		private void dgCouponCodes_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgCouponCodes.CurrentPageIndex = e.NewPageIndex;
			BindCouponCodes();
		}
	}
}
