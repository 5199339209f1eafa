/*
 * Lets a signed-in dealer add a vehicle to their inventory and then sends them to the photo upload
 * page for it. On the first request the page fills the year, make and category lists, and changing
 * the make reloads the model list. On submit it reads the member record named by the "mid" cookie,
 * turns the member's plan type into an ad limit and copies their contact details. It then fills a
 * clsAdTitle from the form and calls VehicleInsert, whose result decides between redirecting and
 * showing an error in lblMessage.
 */
namespace Classic
{
	using System;
	using System.Web;
	using System.Data.SqlClient;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for dealers_add_vehicle_to_inventory.
	/// </summary>
	public partial class dealers_add_vehicle_to_inventory : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.CompareValidator cmpPrice;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPrice;
		protected System.Web.UI.WebControls.TextBox txtPrice;
		protected System.Web.UI.WebControls.TextBox txtStockNumber;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMake;
		protected System.Web.UI.WebControls.DropDownList ddlMake;
        protected System.Web.UI.WebControls.TextBox txtMake;
		protected System.Web.UI.WebControls.DropDownList ddlModel;
        protected System.Web.UI.WebControls.TextBox txtModel;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCtegory;
		protected System.Web.UI.WebControls.DropDownList ddlCategory;
		protected System.Web.UI.WebControls.TextBox txtEngine;
		protected System.Web.UI.WebControls.TextBox txtTransmission;
		protected System.Web.UI.WebControls.TextBox txtInterior;
		protected System.Web.UI.WebControls.TextBox txtExterior;
		protected System.Web.UI.WebControls.TextBox txtMileage;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlDescription;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.CheckBox chkAuctioned;
		protected System.Web.UI.WebControls.DropDownList ddlAMonth;
		protected System.Web.UI.WebControls.DropDownList ddlADay;
		protected System.Web.UI.WebControls.DropDownList ddlAYear;
		protected System.Web.UI.WebControls.TextBox txtAddTitle;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlTitle;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Lists are bound only on the first request, so the user's selections are not reset
            // when the make change or submit posts back.
            if (!Page.IsPostBack)
            {
                BindYears();
                BindMakes();
                BindCategories();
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
			this.ddlMake.SelectedIndexChanged += new System.EventHandler(this.ddlMake_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
		private void BindYears()
		{
			// StartYear must be in appSettings and parse as an integer, or the first request
			// throws. The model-year list runs from that year up to the current year, and is empty
			// if StartYear is later.
			int startyr = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["StartYear"].ToString());
			while( startyr <= DateTime.Today.Year )
			{
				ddlYear.Items.Add( startyr.ToString());
				startyr++;
			}
			int i=0;
			ddlAYear.Items.Insert(i,"YYYY");
            int j = 0;
			// Each year is inserted just after the one before it, behind the "YYYY" placeholder.
			// If the current year is Y, the list runs from Y to the larger of 2020 and Y+10, so it
			// always offers at least eleven years.
			for( j= DateTime.Today.Year;j<=Math.Max(2020, DateTime.Today.Year + 10);j++)
			{
				i=i+1;
				ddlAYear.Items.Insert(i,j.ToString());
			}
			
			// Every month gets days 1 to 31. An impossible date such as day 31 of a 30-day month
			// is only caught when the DateTime is built on submit.
			ddlADay.Items.Insert(0,"DD");
			for(j = 1;j<=31;j++)
				ddlADay.Items.Add(j.ToString());
		}

		private void BindMakes()
		{
			clsAdmin admin = new clsAdmin();
			ddlMake.DataSource = admin.GetMakes();
			ddlMake.DataValueField="intMake";
			ddlMake.DataTextField="vcMake";
			ddlMake.DataBind();
			// The "Select..." entry at index 0 is why the code treats SelectedIndex > 0 as a real
			// make.
			ddlMake.Items.Insert(0, "Select...");
			admin.dbclose();
			admin=null;
		}
		
		/// <summary>
		/// Rebuilds the model list for the chosen make and switches rqlMake between the make
		/// dropdown and the free-text make box.
		/// </summary>
		private void BindModels()
		{
			ddlModel.Items.Clear();
			// Index 0 is the "Select..." placeholder, so only a real make loads models.
			if(ddlMake.SelectedIndex > 0)
			{
				clsModel model = new clsModel ();
				model.IntMake = Convert.ToInt32(ddlMake.SelectedItem.Value);
				ddlModel.DataSource = model.PresentModelsByMake();
				ddlModel.DataValueField="intModel";
				ddlModel.DataTextField="vcModel";
				ddlModel.DataBind();
				model.dbclose();
				model=null;
				// The dropdown is validated only when no make was typed, so a typed make still
				// passes when "Select..." is left chosen.
				if(txtMake.Text.Length == 0)
				{
					rqlMake.ControlToValidate="ddlMake";
					rqlMake.InitialValue = "Select...";
					rqlMake.ErrorMessage = "Select Make" ;
				}
			}
			else
			{
				// With no make chosen, the typed make becomes required.
				rqlMake.ControlToValidate="txtMake";
				rqlMake.InitialValue = "";
				rqlMake.ErrorMessage="Enter Make" ;
			}
			// Added after binding, so with no make chosen the list holds only this placeholder and
			// the submit check then needs txtModel.
			ddlModel.Items.Insert(0, "Select...");
		}

		private void BindCategories()
		{
			clsCategory category = new clsCategory ();
			category.IntType = 1;
			ddlCategory.DataSource =category.PresentCategories();
			ddlCategory.DataValueField="intCategoryID";
			ddlCategory.DataTextField="vcCategory";
			ddlCategory.DataBind();
			ddlCategory.Items.Insert(0, "Select...");
			category.dbclose();
			category=null;
		}

		/// <summary>
		/// Runs only when the page validators pass. Model is checked here by hand because either
		/// the dropdown or the text box may supply it.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            if (Page.IsValid)
            {
                String city = "";
                String state = "";
                String name = "";
                String phone = "";
                String Email = "";

                if ((ddlModel.SelectedIndex == 0) && (txtModel.Text.Length == 0))
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "Please Enter Model";
				}
				else
				{			
								
					bool available=false;
					int maxad=0;
					clsMember members = new clsMember();
					// Throws if the "mid" cookie is missing or not numeric. The same cookie is
					// read again for the ad's member id.
					members.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
					SqlDataReader dr = members.MemberDeatails();
					while(dr.Read())
					{
						// Only rows with intStatus "2" make the member available. If several rows
						// match, the last one's details win.
						if(dr["intStatus"]!=System.DBNull.Value)
						{
							if(dr["intStatus"].ToString()=="2")
							{
								available=true;
								if(dr["intPlantype"] != System.DBNull.Value)
								{
									// Plan types map to ad limits as 1 to 12, 2 to 24, 3 to 48 and
									// 4 to 49; any other or null plan leaves maxad at 0.
									if(dr["intPlantype"].ToString()=="1")
										maxad=12;
									else if(dr["intPlantype"].ToString()=="2")
										maxad=24;
									else if(dr["intPlantype"].ToString()=="3")
										maxad=48;
									else if(dr["intPlantype"].ToString()=="4")
										maxad=49;
								}
								if(dr["vcFirstName"] != System.DBNull.Value)
									name=(String)dr["vcFirstName"];
								if(dr["vcEmail"] != System.DBNull.Value)
									Email =(String)dr["vcEmail"];
								if(dr["vcPhone"] != System.DBNull.Value)
									phone=(String)dr["vcPhone"];
								if(dr["vcCity"] != System.DBNull.Value)
									city=(String)dr["vcCity"];
								if(dr["vcState"] != System.DBNull.Value)
									state=(String)dr["vcState"];
							}
						}
					}
					dr.Close();
					members.dbclose();
					members = null;
					// available stays false when no member row had status "2", which leads to the
					// limit-or-no-plan message.
					if(available==true)
				    {
                        clsAdTitle adtitle = new clsAdTitle();
                        // The plan limit is passed to the insert, so VehicleInsert has what it
                        // needs to refuse an ad past the limit.
                        adtitle.IntNo = maxad;
                        if (chkAuctioned.Checked == true)
                            adtitle.BAuction = true;
                        else
                            adtitle.BAuction = false;
                        adtitle.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
                        adtitle.VcTitle = txtTitle.Text.Trim();
                        adtitle.MPrice = Convert.ToDecimal(txtPrice.Text);
                        adtitle.BInventory = true;
                        adtitle.VcStockNumber = txtStockNumber.Text.Trim();
                        adtitle.VcYear = ddlYear.SelectedItem.Value;

                        // A chosen make sends its id and blanks the text; otherwise only the typed
                        // text is sent, and the model is handled the same way.
                        if (ddlMake.SelectedIndex > 0)
                        {
                            adtitle.IntMake = Convert.ToInt32(ddlMake.SelectedValue);
                            adtitle.VcMake = "";
                        }
                        else
                            adtitle.VcMake = txtMake.Text.Trim();

                        if (ddlModel.SelectedIndex > 0)
                        {
                            adtitle.IntModel = Convert.ToInt32(ddlModel.SelectedValue);
                            adtitle.VcModel = "";
                        }
                        else
                            adtitle.VcModel = txtModel.Text.Trim();

                        adtitle.IntCategoryID = Convert.ToInt32(ddlCategory.SelectedValue);
                        adtitle.VcEngine = txtEngine.Text;
                        adtitle.VcTransmission = txtTransmission.Text;
                        adtitle.VcInteriorColor = txtInterior.Text;
                        adtitle.VcExteriorColor = txtExterior.Text;
                        adtitle.VcMileage = txtMileage.Text;
                        adtitle.VcPartName = "";
                        adtitle.VcDescription = txtDescription.Text;
                        try
                        {		
                            // All three expiry parts must be chosen to build a date. If any part
                            // is still a placeholder, the fixed date 1/1/1753 is stored in its
                            // place.
                            if ((ddlAMonth.SelectedValue != "MM") && (ddlADay.SelectedValue != "DD") && (ddlAYear.SelectedValue != "YYYY"))
                            {
                                DateTime dt = new DateTime(Convert.ToInt32(ddlAYear.SelectedValue), Convert.ToInt32(ddlAMonth.SelectedValue), Convert.ToInt32(ddlADay.SelectedValue));
                                adtitle.ExDate = dt;
                            }
                            else
                                adtitle.ExDate = Convert.ToDateTime("1/1/1753");
                            adtitle.VcCity = city;
                            adtitle.VcState = state;
                            adtitle.VcName = name;
                            adtitle.VcPhone = phone;
                            adtitle.VcEmail = Email;
                            // Session["vid"] is set from IntAdTitle before err is checked, so it
                            // is also written when the insert fails.
                            int err = adtitle.VehicleInsert();
                            Session["vid"] = adtitle.IntAdTitle.ToString();
                            // err 0 means the insert ran. IntSuccess then tells whether the
                            // vehicle was accepted: only 1 redirects, and any other value is shown
                            // as the plan limit, for example "up to 24 cars" for plan type 2.
                            if (err == 0)
                            {
                                int count = Convert.ToInt32(adtitle.IntSuccess.ToString());
                                if (count == 1)
                                {
                                    adtitle.dbclose();
                                    adtitle = null;
                                    Response.Redirect("dealers_upload_photo_to_inventory.aspx?vid=" + Session["vid"].ToString());														
                                }
                                else
                                {
                                    lblMessage.Visible = true;
                                    lblMessage.Text = "You can add up to " + maxad + " cars only";
                                }
                            }
                            else
                            {
                                adtitle.dbclose();
                                adtitle = null;
                                lblMessage.Visible = true;
                                lblMessage.Text = "Please check all the fields";
                            }
                        }
                        catch (Exception)
                        {
                            // Any exception inside the try, not only a bad DateTime, ends up with
                            // this message.
                            lblMessage.Visible = true;
                            lblMessage.Text = "Invalid Expiry Date";
                        }
                    }
                    else
                    {
                        // Shown both when no member row had status "2" and when the member has no
                        // plan.
                        lblMessage.Visible = true;
                        lblMessage.Text = "Number of Vehicles exceeded the limit <br> or <br> You have not subsribed for any plan";
                    }
                }
            }
		}

		/// <summary>
		/// Reloads the models, which also resets any model chosen before.
		/// </summary>
		private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindModels();
		}
	}
}
