namespace Classic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for banner_ads_list.
	/// </summary>
	public class banner_ads_list : System.Web.UI.Page
	{

		#region "Function"
		/// <summary>
		/// function to call all functions to fill Dropdown
		/// </summary>
		private void BindDataToddlBannerName()
		{
			clsBannerAds objBannerAds = new clsBannerAds();
			ddlBannerName.DataSource = objBannerAds.SelectBannerName();
			ddlBannerName.DataTextField = "vcBannerName";
			// Text and value are both the banner name, so the filter passes the name itself.
			ddlBannerName.DataValueField = "vcBannerName";
			ddlBannerName.DataBind();
			// The placeholder sits at index 0 after binding. BindDataTodgBannerAds treats index 0
			// as no filter, so the placeholder text never becomes a filter value.
			ddlBannerName.Items.Insert(0, "Select Name");
			ddlBannerName.SelectedIndex=0;

		}
		private void BindDataToddlMember()
		{
			clsBannerAds objBannerAds = new clsBannerAds();
			ddlMember.DataSource = objBannerAds.SelectBannerMember();
			ddlMember.DataTextField = "vcName";
			ddlMember.DataValueField = "vcName";
			ddlMember.DataBind();
			ddlMember.Items.Insert(0, "Select Name");
			ddlMember.SelectedIndex=0;
		}
		private void BindDataToddlPage()
		{
			clsBannerAds objBannerAds = new clsBannerAds();
			ddlPage.DataSource = objBannerAds.SelectBannerPagesList();
			ddlPage.DataTextField = "vcPageDesc";
			// The list shows vcPageDesc, but the filter uses the vcPage value.
			ddlPage.DataValueField = "vcPage";
			ddlPage.DataBind();
			ddlPage.Items.Insert(0, "Select Page");
			ddlPage.SelectedIndex=0;
		}
		/// <summary>
		/// Binds the datagrid
		/// </summary>
		private void BindDataTodgBannerAds()
		{
			//new object for the bussiness logic layer
			clsBannerAds objBannerAds = new clsBannerAds();

			//For any page
			if (ddlPage.SelectedIndex > 0)
				objBannerAds.VcPage = ddlPage.SelectedValue.ToString();
			else
				objBannerAds.VcPage = null;

			//For any member
			if (ddlMember.SelectedIndex > 0)
				objBannerAds.VcName = ddlMember.SelectedValue.ToString();
			else
				objBannerAds.VcName = null;

			//For any banner name
			if (ddlBannerName.SelectedIndex > 0)
				objBannerAds.VcBannerName = ddlBannerName.SelectedValue.ToString();
			else
				objBannerAds.VcBannerName = null;

			dgBannerAds.DataSource = objBannerAds.SelectAllBannerAds();
			dgBannerAds.DataBind();
			objBannerAds.dbclose();
			objBannerAds = null;


			// The grid is hidden when empty and shown again as soon as a search returns rows.
			if(dgBannerAds.Items.Count==0)
			{
				dgBannerAds.Visible = false;
				lblMessage.Text = "No Banner Ads Found";
			}
			else
				dgBannerAds.Visible = true;
		}
		#endregion

		#region "Datagrid Events"
		/// <summary>
		/// Handle item command of the datagrid
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgBannerAds_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{  

			// Execute Invoice option
			if(e.CommandName == "Invoice")
			{
				//get number of hits
				int intHits = int.Parse(((Label)e.Item.FindControl("lblHits")).Text);
				//get emailid of member
				string strEmailId = ((Label)e.Item.FindControl("lblEmailAddress")).Text;
				//check for number of hits should be more than 1000
				if(intHits >=1000)
				{
					//set information in business logic layer
					clsBannerAds objBannerAds = new clsBannerAds();
					// Only reached with at least 1000 hits. This server-side test does not rely on
					// the client alert added in ItemDataBound. lblHits is parsed here with no
					// fallback, so non-numeric text throws.
					objBannerAds.IntBannerId=int.Parse(e.CommandArgument.ToString());
					objBannerAds.IntStatus = 2;//total exceeded

					//update status
					if(objBannerAds.BannerAdStatusUpdate()== 0)
					{
						// Status 2 is saved before the mail goes out. If the mail fails, the
						// status stays 2 and SendMail puts its error in lblMessage.
						objBannerAds.dbclose();
						objBannerAds = null;

						//send mail to admin
						if(this.SendMail(strEmailId,intHits))
							lblMessage.Text = "Mail sent succesfully.";

						BindDataTodgBannerAds();
					}
					else
					{
						lblMessage.Text = objBannerAds.VcErrorMsg;
						objBannerAds.dbclose();
						objBannerAds = null;
					}
				}
				else
					lblMessage.Text = "Number of hits are less than 1000.";


			}
				// to reassign the hits and make ad active
			else if(e.CommandName == "Reassign")
			{
				//get today's hit from datagrid
				int intHits = int.Parse(((Label)e.Item.FindControl("lblHits")).Text);
				//get hits member has paid for
				if(intHits>=10000)
					intHits = intHits - 10000;
				else if(intHits>=4000)
					intHits = intHits - 4000;
				else if(intHits>=2500)
					intHits = intHits - 2500;
				else if(intHits>=1000)
					intHits = intHits - 1000;

				//store information in business logic layer
				clsBannerAds objBannerAds = new clsBannerAds();
				// intHits now has the largest paid tier it reached taken off: 12500 becomes 2500,
				// 3000 becomes 500, and below 1000 it is unchanged. The remainder is saved with
				// status 1. The tiers match those billed in SendMail.
				objBannerAds.IntBannerId=int.Parse(e.CommandArgument.ToString());
				objBannerAds.IntStatus = 1;//active
				objBannerAds.IntHits = intHits;

				//update banner ad and update status
				if(objBannerAds.BannerAdStatusUpdate()== 0)
				{
					objBannerAds.dbclose();
					objBannerAds = null;
					lblMessage.Text = "Ad Reassigned succesfully.";
					BindDataTodgBannerAds();
				}
				else
				{
					lblMessage.Text = objBannerAds.VcErrorMsg;
					objBannerAds.dbclose();
					objBannerAds = null;
				}

			}
				//if we want to make the banner ad closed

			else if(e.CommandName=="Close")
			{
				clsBannerAds objBannerAds = new clsBannerAds();
				objBannerAds.IntBannerId=int.Parse(e.CommandArgument.ToString());
				objBannerAds.IntStatus = 3;//closed
				//update ad and status
				if(objBannerAds.BannerAdStatusUpdate()== 0)
				{
					objBannerAds.dbclose();
					objBannerAds = null;
					lblMessage.Text = "Ad Closed succesfully.";
					BindDataTodgBannerAds();
				}
				else
				{
					lblMessage.Text = objBannerAds.VcErrorMsg;
					objBannerAds.dbclose();
					objBannerAds = null;
				}
			}

			else if(e.CommandName == "Delete")
			{
				clsBannerAds objBannerAds = new clsBannerAds();
				objBannerAds.IntBannerId=int.Parse(e.CommandArgument.ToString());
				// Delete goes through the same status update as Close with status 4. Nothing on
				// this page removes the row itself.
				objBannerAds.IntStatus = 4;//deleted
				//update banner ad and update status
				if(objBannerAds.BannerAdStatusUpdate()== 0)
				{
					objBannerAds.dbclose();
					objBannerAds = null;
					lblMessage.Text = "Ad Deleted succesfully.";
					BindDataTodgBannerAds();
				}
				else
				{
					lblMessage.Text = objBannerAds.VcErrorMsg;
					objBannerAds.dbclose();
					objBannerAds = null;
				}
			}
		}  
		private void dgBannerAds_ItemDataBound(object sender, DataGridItemEventArgs e) 
		{
			// Shows the action buttons that fit the status of the ad
			if ((e.Item.ItemType == ListItemType.Item)||(e.Item.ItemType == ListItemType.AlternatingItem))
			{
				Label lblHits = new Label();
				lblHits = (Label)e.Item.FindControl("lblHits");
				int intHits = 0;
				// Missing or non-numeric hit text is treated as 0, which triggers the under-1000
				// alert for active ads.
				if(lblHits != null)
				{
					intHits = 0;
					try
					{
						intHits = int.Parse(lblHits.Text);
					}
					catch(Exception)
					{
						intHits = 0;
					}
				}

				// Cells[5] must hold the status as an integer, or int.Parse throws. For statuses 1
				// to 3 only the listed buttons are shown. Any other status leaves the buttons as
				// the template sets them.
				switch (int.Parse(e.Item.Cells[5].Text))
				{
					case(1):
						((ImageButton)(e.Item.FindControl("ibtnInvoice"))).Visible = true;
						((ImageButton)(e.Item.FindControl("ibtnReassign"))).Visible = false;
						((ImageButton)(e.Item.FindControl("ibtnClose"))).Visible = false;

						// Under 1000 hits the click shows an alert and returns false, which
						// cancels the postback before the Invoice command runs.
						if(intHits < 1000)
							((ImageButton)(e.Item.FindControl("ibtnInvoice"))).Attributes.Add 
								("onClick","javascript: alert('Number of Hits are less than 1000.'); return false;");
						break;
					case(2):
						((ImageButton)(e.Item.FindControl("ibtnInvoice"))).Visible = false;
						((ImageButton)(e.Item.FindControl("ibtnReassign"))).Visible = true;
						((ImageButton)(e.Item.FindControl("ibtnClose"))).Visible = true;


						break;
					case (3):
						((ImageButton)(e.Item.FindControl("ibtnInvoice"))).Visible = false;
						((ImageButton)(e.Item.FindControl("ibtnReassign"))).Visible = false;
						((ImageButton)(e.Item.FindControl("ibtnClose"))).Visible = false;	
						break;
					
				}
				
	
			}	
		}
		/// <summary>
		/// Page Index changed 
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgBannerAds_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{
			dgBannerAds.CurrentPageIndex = e.NewPageIndex;
			BindDataTodgBannerAds();
		}

		#endregion
		#region "tools button event"
		private void ibtnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lblMessage.Text = "";
			dgBannerAds.CurrentPageIndex = 0;
			BindDataTodgBannerAds();
		}
		#endregion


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
			this.ibtnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSearch_Click);
			this.dgBannerAds.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgBannerAds_ItemCommand);
			this.dgBannerAds.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgBannerAds_PageIndexChanged);
			this.dgBannerAds.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBannerAds_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region page load

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, including postbacks. The flag is removed after reading so the
			// message appears only once.
			if (Session["type"] != null)
			{
				string strFlag = Session["type"].ToString();
				switch (strFlag)
				{
					case ("A"):
						lblMessage.Text = "Banner Ad Added Succesfully.";				
						break;
				}
				Session.Remove("type");
			}
		
			if(!Page.IsPostBack)
			{
				// The filter lists are bound before the grid, because BindDataTodgBannerAds reads
				// their SelectedIndex.
				BindDataToddlPage();
				BindDataToddlMember();
				BindDataToddlBannerName();
					
				this.BindDataTodgBannerAds();
			}

		
		}		
		#endregion

		#region "Email"
		/// <summary>
		/// Sends email to the admin and the member as invoice for ad
		/// </summary>
		/// <param name="ToMailId">email id of the member</param>
		/// <param name="intHits">number of hits</param>
		/// <returns></returns>
		private bool SendMail(string ToMailId,int intHits)
		{
			string strBody = "";

			//invoice code
			strBody += "<html><head><title>www.motorsite.example</title></head><body>";
			
			int intPayment=0;

			// Only the highest tier reached is billed. For example, 12500 hits gives "Number of
			// Hits : 10000" and a payment of 4000. Below 1000 the payment stays 0.
			if(intHits>= 10000)
			{
				strBody += "Number of Hits : 10000";
				intHits = intHits - 10000;
				intPayment = 4000;
			}
			else if (intHits >= 4000)
			{
				strBody += "Number of Hits : 4000";
				intHits = intHits - 4000;
				intPayment = 2000;
			}
			else if (intHits >= 2500)
			{
				strBody += "Number of Hits : 2500";
				intHits = intHits - 2500;
				intPayment = 1500;
			}
			else if (intHits >= 1000)
			{
				strBody += "Number of Hits : 1000";
				intHits = intHits - 1000;
				intPayment = 700;
			}

			// Fragments are joined with no separator, for example "Number of Hits : 1000Payment :
			// 700$".
			strBody = strBody + "Payment : " + intPayment.ToString() + "$"; 

			strBody = strBody + "</body></html>";


			//send mail
			clsGeneral objGen = new clsGeneral();
			// Sent from the AdminEmail app setting to the member's address. Returns true only when
			// clsGeneral.SendMail returns 0.
			if(objGen.SendMail(System.Configuration.ConfigurationSettings.AppSettings["AdminEmail"],ToMailId,"MotorSite : Banner Ad Invoice",strBody)==0)
				return true;
			else
			{	
				lblMessage.Text = objGen.VcErrorMsg;
				return false;
			}
		}
		#endregion

		#region variable defination
		protected System.Web.UI.WebControls.ImageButton ibtnSearch;
		//drop down
		protected System.Web.UI.WebControls.DropDownList ddlBannerName;
		protected System.Web.UI.WebControls.DropDownList ddlMember;
		protected System.Web.UI.WebControls.DropDownList ddlPage;

		//datagrid
		protected System.Web.UI.WebControls.DataGrid dgBannerAds;
		//label
		protected System.Web.UI.WebControls.Label lblMessage;
		#endregion





	}
}
