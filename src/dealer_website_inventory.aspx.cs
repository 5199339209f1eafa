/*
 * On the first request only, reads the dealer id from the "mid" cookie and looks up that dealer's
 * site settings to emit a colour-specific stylesheet link. It then fills the inventory grid for
 * the same id. While rows bind, a handler copies each row's date cell into its label, blanking one
 * placeholder date.
 */
using System;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Classic
{
	/// <summary>
	/// Summary description for dealer_website_inventory.
	/// </summary>
	public class dealer_website_inventory : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgMyInventory;
		protected System.Web.UI.WebControls.Literal ltStyleSheet;

		private void Page_Load(object sender, System.EventArgs e)
		{

			// Skipped on postback, so neither the stylesheet nor the grid is reloaded then.
			if(!Page.IsPostBack)
			{
				clsWebsite objWeb = new clsWebsite();
				// A missing cookie or a non-integer value throws here, before any lookup.
				objWeb.IntDealerId = int.Parse(Request.Cookies["mid"].Value);
				SqlDataReader dr = objWeb.SelectDealerSiteDetailsByDealerId();
				if(dr.Read())
				{
					// The colour value becomes the file name prefix, e.g. "blue" yields
					// Controls/blue_ style_sheet.css.
					ltStyleSheet.Text = "<link href=\"Controls/" + dr["vcsitecolor"].ToString() + "_ style_sheet.css\" type=\"text/css\" rel=\"stylesheet\">";
				}
				dr.Close();
				objWeb.dbclose();
				objWeb = null;
				BindMyInventory();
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
			this.dgMyInventory.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMyInventory_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		private void BindMyInventory()
		{
			clsAdTitle objAd = new clsAdTitle();
			objAd.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
			dgMyInventory.DataSource = objAd.GetMyInventory();
			dgMyInventory.DataBind();
			objAd.dbclose();
			objAd = null;

			// Hides the pager when all rows fit on one page.
			if(dgMyInventory.PageCount==1) dgMyInventory.PagerStyle.Visible = false;
		}

		private void dgMyInventory_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				Label lblExDate = new Label();
				lblExDate = (Label)e.Item.FindControl("lblExDate");
				// Cell 3 holds the bound date text; this placeholder value shows as empty, and
				// anything else is copied unchanged.
				if( e.Item.Cells[3].Text == "01/01/1753")
					lblExDate.Text = "";
				else
					lblExDate.Text = e.Item.Cells[3].Text;
			}
		}


	}
}
