namespace Classic 
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for view_ads.

	/// </summary>
	public class view_ads : System.Web.UI.Page
	{

		/// <summary>
		/// Binds the Ads of the member
		/// </summary>
		private void BindMemberAds()
		{

			// Adding the member ID 
			clsAdTitle objAdTitle = new clsAdTitle();
			// The placeholder value "0" parses as a valid id, so the first load binds for member
			// 0.
			objAdTitle.IntMemberId = Convert.ToInt32(ddlMember.SelectedItem.Value);

			// Sets the data source to all Ads
			dgMyAds.DataSource = objAdTitle.GetAllAds(); 
			dgMyAds.DataBind();

			
			// Disposes 
			objAdTitle.dbclose();
			objAdTitle = null;

			// When there are no rows, the whole panel is hidden, not just the grid.
			// dgMyAds.Visible is set back to true only in the branch below.
			if( dgMyAds.Items.Count == 0 )
			{
				pnlItems.Visible = false;
				lblMessage.Text = "There are no Ads";
			}
			else
			{
				pnlItems.Visible = true;
				dgMyAds.Visible = true;
			}

		}


		/// <summary>
		/// Binds the Member having Ads
		/// </summary>
		private void BindMembers()
		{
			
			clsMember objMember = new clsMember();
			ddlMember.DataSource = objMember.GetAllMembersWithAds();
			ddlMember.DataTextField = "vcUsername";
			ddlMember.DataValueField = "intMemberId";
			ddlMember.DataBind();
			
			objMember.dbclose();			
			objMember = null;

			ddlMember.Items.Insert(0,new ListItem("Select Member/Dealer","0"));   


		}

		/// <summary>
		/// Binds the ads of the selected member
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlMember_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			// The page index is reset before rebinding, because the newly chosen member may have
			// fewer pages than the current index.
			dgMyAds.CurrentPageIndex=0;
			//Binds the Ads of the member
			BindMemberAds();

			if(dgMyAds.Items.Count > 0)
			pnlItems.Visible = true;

			lblMessage.Text = "";

		}

		/// <summary>
		/// Updates the ad feature
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgMyAds_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)  
		{  
			if(e.CommandName == "Featured") 
			{   


				clsAdTitle objAdTitle = new clsAdTitle();

				objAdTitle.IntAdTitle = int.Parse(e.CommandArgument.ToString());
				
				// Cells[0] holds the current featured flag as text. The command stores the
				// opposite value. Any text other than "True" counts as not featured, so the ad
				// becomes featured.
				if(e.Item.Cells[0].Text == "True")
				{
					objAdTitle.BFeatured = false;
					// The message is set before AdTitleFeatured runs and does not depend on its
					// result.
					lblMessage.Text="Changed to non featured ad successfully";
				}
				else 
				{
					objAdTitle.BFeatured = true;
					lblMessage.Text ="Changed to featured ad successfully";
				}	

				int intResult = objAdTitle.AdTitleFeatured();
							
				objAdTitle.dbclose();
				objAdTitle = null;
			}

			// Binds the Ads of the member
			BindMemberAds();

		}  



		/// <summary>
		/// Changes the display image button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgMyAds_ItemDataBound(object sender, DataGridItemEventArgs e) 
		{
			// Changes the active/inactive images of the ad
			if ((e.Item.ItemType == ListItemType.Item)||(e.Item.ItemType == ListItemType.AlternatingItem))
			{

				ImageButton ibtnFeatured = (ImageButton)(e.Item.FindControl("ibtnFeatured"));

				// Uses the same "True" test as dgMyAds_ItemCommand, so the icon matches what a
				// click will toggle.
				if(e.Item.Cells[0].Text == "True")
				{
					ibtnFeatured.ImageUrl = "../images/admin/active.gif";
					ibtnFeatured.ToolTip = "Featured";
				}
				else
				{
					ibtnFeatured.ImageUrl = "../images/admin/inactive.gif";
					ibtnFeatured.ToolTip = "Non Featured";
				}


				//Checks if ad is Wanted if so then change the price lable
				switch(e.Item.Cells[1].Text.Trim().Trim())
				{
					// Ad type codes 3 and 4 show "Wanted!" instead of a price and blank the
					// currency.
					case("3"):
					case("4"):
						Label lblPrice = new Label();
						lblPrice = (Label)e.Item.FindControl("lblPrice");
						lblPrice.Text = "<b>Wanted!</b>";

						Label lblCurrency = new Label();
						lblCurrency = (Label)e.Item.FindControl("lblCurrency");
						lblCurrency.Text = "";

						break;
				}

				//To check if price is NOT MENTIONED SHOW CALL as price 
				if(e.Item.Cells[2].Text.Trim() == "-1.00")
				{
					// This runs after the type switch, so a Wanted ad with a price of -1.00 ends
					// up showing CALL. The match depends on the column rendering exactly "-1.00".
					Label lblPrice = new Label();
					lblPrice = (Label)e.Item.FindControl("lblPrice");
					lblPrice.Text = "<b>CALL</b>";

					Label lblCurrency = new Label();
					lblCurrency = (Label)e.Item.FindControl("lblCurrency");
					lblCurrency.Text = "";
				}


			}	
		}

		/// <summary>
		/// Page Index changed 
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgMyAds_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{
			if(e.NewPageIndex >= 0 && e.NewPageIndex <= dgMyAds.PageCount) 
			{  
				dgMyAds.CurrentPageIndex = e.NewPageIndex;
				// The page number is kept in Session so the next first load of this page reopens
				// the same page.
				Session["adspageNo"]=e.NewPageIndex;
                BindMemberAds();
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
			this.ddlMember.SelectedIndexChanged += new System.EventHandler(this.ddlMember_SelectedIndexChanged);
			this.dgMyAds.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMyAds_ItemCommand);
			this.dgMyAds.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMyAds_PageIndexChanged);
			this.dgMyAds.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMyAds_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Page load function
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
				
			// Page_Load runs before the control event handlers. The else branch clears the message
			// on every postback, and handlers then set their own message.
			if(!(Page.IsPostBack))
			{
				//Binds the member having ads
				BindMembers();

				if(Request.QueryString["mid"]!=null)
				{
					// The member the ad was posted or edited for is chosen, so the list below shows
					// that member's ads rather than the placeholder's (none) over this message.
					ddlMember.SelectedIndex = ddlMember.Items.IndexOf(ddlMember.Items.FindByValue(Request.QueryString["mid"]));
					if(Request.QueryString["type"]!=null)
						lblMessage.Text="Ad Updated successfully";
					else 
						lblMessage.Text="Ad posted successfully";
				}
				// Tested after the mid check, so "UpdateExp" overrides the "Ad Updated" message.
				if(Request.QueryString["type"]!=null)
				{
					if(Request.QueryString["type"]=="UpdateExp")
						lblMessage.Text="Ads Expiry Date Updated Successfully";
				}

				// The saved index must be set before BindMemberAds, because DataBind uses
				// CurrentPageIndex.
				if(Session["adspageNo"]!=null && Session["adspageNo"].ToString()!=string.Empty)
				{
					int gf=Convert.ToInt32(Session["adspageNo"]);
					dgMyAds.CurrentPageIndex=Convert.ToInt32(Session["adspageNo"]);
				}


				//Gets the Ads of the Member
				BindMemberAds();

			}
			else
				lblMessage.Text = string.Empty;

		}
			



		protected System.Web.UI.WebControls.DataGrid dgMyAds;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DropDownList ddlMember;
		protected System.Web.UI.WebControls.Panel pnlItems;
	}
}
