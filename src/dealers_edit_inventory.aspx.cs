/*
 * Lets a dealer edit one vehicle listing, chosen by the "aid" query string value. On the first
 * request it binds the category, year, make and expiry-date lists, then reads the listing through
 * clsAdTitle.AdTitleSelectByAdId and fills the form. Each text field is filled from its column and
 * each list is set to its matching entry. Changing the make reposts and rebinds the models, and
 * also switches the make validator between the drop-down and the free-text box. The update button
 * copies the form onto a clsAdTitle, builds the expiry date, calls VehicleUpdate and goes to the
 * photo page when it returns 0. When no expiry date is chosen, the update writes 1/1/1753 as the
 * date, and loading skips any stored date that contains "1753".
 */
namespace Classic

{
    	using Microsoft.VisualBasic;
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;

    public class dealers_edit_inventory : System.Web.UI.Page
    {

        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.TextBox txtPrice;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlPrice;
        protected System.Web.UI.WebControls.CompareValidator cmpPrice;
        protected System.Web.UI.WebControls.CheckBox chkAuctioned;
        protected System.Web.UI.WebControls.TextBox txtStockNumber;
        protected System.Web.UI.WebControls.DropDownList ddlYear;
        protected System.Web.UI.WebControls.DropDownList ddlAMonth;
        protected System.Web.UI.WebControls.DropDownList ddlADay;
        protected System.Web.UI.WebControls.DropDownList ddlAYear;
        protected System.Web.UI.WebControls.DropDownList ddlMake;
        /// <summary>
        /// BindModels changes this validator at run time: it points at ddlMake when a listed make
        /// is chosen and the make text box is empty, and at txtMake when no make is chosen.
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlMake;
        protected System.Web.UI.WebControls.TextBox txtMake;
        protected System.Web.UI.WebControls.DropDownList ddlModel;
        protected System.Web.UI.WebControls.TextBox txtModel;
        protected System.Web.UI.WebControls.DropDownList ddlCategory;
        protected System.Web.UI.WebControls.TextBox txtEngine;
        protected System.Web.UI.WebControls.TextBox txtTransmission;
        protected System.Web.UI.WebControls.TextBox txtInterior;
        protected System.Web.UI.WebControls.TextBox txtExterior;
        protected System.Web.UI.WebControls.TextBox txtMileage;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlDescription;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlTitle;
        protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlCtegory;        

        private void Page_Load(object sender, System.EventArgs e)
		{  
			// Binding and loading run only on the first request, so a postback does not overwrite
			// what the user changed.
			if(!this.Page.IsPostBack)
			{

				// Without "aid" nothing is bound or loaded, and the form stays empty.
				if(Request.QueryString["aid"]!=null)
				{
					// Only the dealer who owns the vehicle loads and edits it.
					if(!members_edit_ads.IsMemberAd(Convert.ToInt32(Request.QueryString["aid"])))
						Response.Redirect("thankyou.aspx?type=ua");
                    // The lists must be bound before the reader loop, because the loop selects
                    // entries in them by value or text.
                    BindCategories();
                    BindYears();
                    BindMakes();
					clsAdTitle objAdTitle=new clsAdTitle();
					Session["vid"]=Request.QueryString["aid"];
					objAdTitle.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"]);
					SqlDataReader drAdTitle=objAdTitle.AdTitleSelectByAdId();
					while(drAdTitle.Read())
					{
						if(drAdTitle["vcTitle"] != System.DBNull.Value)
							txtTitle.Text=((string)drAdTitle["vcTitle"]);
						if(drAdTitle["mPrice"]!=System.DBNull.Value)
							txtPrice.Text=drAdTitle["mPrice"].ToString();
						if(drAdTitle["vcStockNumber"]!=System.DBNull.Value)
							txtStockNumber.Text=drAdTitle["vcStockNumber"].ToString();						
						if(drAdTitle["vcYear"]!=System.DBNull.Value)
							ddlYear.SelectedIndex=ddlYear.Items.IndexOf(ddlYear.Items.FindByValue(drAdTitle["vcYear"].ToString()));
						if(drAdTitle["intMake"] != System.DBNull.Value)
						{
							// The make must be selected before BindModels runs, because BindModels
							// reads ddlMake's selection to choose the models to load.
							ddlMake.SelectedIndex=ddlMake.Items.IndexOf(ddlMake.Items.FindByValue(drAdTitle["intMake"].ToString()));
							BindModels();
						}
						if(drAdTitle["vcMake"] != System.DBNull.Value)
							txtMake.Text= ((string)drAdTitle["vcMake"]);
						if(drAdTitle["intModel"]!=System.DBNull.Value)
						{
							// The models are bound again here so that ddlModel holds the make's
							// models before the stored model is looked up.
							BindModels();
							ddlModel.SelectedIndex=ddlModel.Items.IndexOf(ddlModel.Items.FindByValue(drAdTitle["intModel"].ToString()));
						}
						if(drAdTitle["vcModel"]!=System.DBNull.Value)
							txtModel.Text= ((string)drAdTitle["vcModel"]);
						if(drAdTitle["intCategoryID"]!=System.DBNull.Value)
							ddlCategory.SelectedIndex=ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(drAdTitle["intCategoryID"].ToString()));
						if(drAdTitle["vcEngine"]!=System.DBNull.Value)
							txtEngine.Text= ((string)drAdTitle["vcEngine"]);
						if(drAdTitle["vcTransmission"]!=System.DBNull.Value)
							txtTransmission.Text= ((string)drAdTitle["vcTransmission"]);
						if(drAdTitle["vcInteriorColor"]!=System.DBNull.Value)
							txtInterior.Text= ((string)drAdTitle["vcInteriorColor"]);
						if(drAdTitle["vcExteriorColor"]!=System.DBNull.Value)
							txtExterior.Text= ((string)drAdTitle["vcExteriorColor"]);
						if(drAdTitle["vcMileage"]!=System.DBNull.Value)
							txtMileage.Text= ((string)drAdTitle["vcMileage"]);
						if(drAdTitle["vcDescription"]!=System.DBNull.Value)
							txtDescription.Text= ((string)drAdTitle["vcDescription"]);
						if(drAdTitle["bAuction"]!=System.DBNull.Value)
							if(drAdTitle["bAuction"].ToString()=="True")
								chkAuctioned.Checked=true;
							else
								chkAuctioned.Checked=false;
						if(drAdTitle["exDate"]!= System.DBNull.Value)
						{
							// A stored value such as "1/1/1753 12:00:00 AM" has "1753" at index 4,
							// so it is treated as no expiry date. The continue skips the remaining
							// steps and leaves the three date lists unselected.
							if (drAdTitle["exDate"].ToString().IndexOf("1753",0)>0)
							{
								continue;
							}
							DateTime dExDate=Convert.ToDateTime(drAdTitle["exDate"].ToString());
							// The month is matched by value and the day and year by text.
							// BindYears adds the day and year items with the same text and value.
							ddlAMonth.SelectedIndex=ddlAMonth.Items.IndexOf(ddlAMonth.Items.FindByValue(dExDate.Month.ToString()));
							ddlADay.SelectedIndex=ddlADay.Items.IndexOf(ddlADay.Items.FindByText(dExDate.Day.ToString()));
							ddlAYear.SelectedIndex=ddlAYear.Items.IndexOf(ddlAYear.Items.FindByText(dExDate.Year.ToString()));
						}

					}
					// The reader is closed before dbclose, once every row has been read.
					drAdTitle.Close();
					objAdTitle.dbclose();
					objAdTitle=null;
				}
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
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

		private void BindCategories()
		{
			clsCategory objCategory=new clsCategory();
			// The IntType is set before CategorySelectAll, so it applies to that query. The
			// "Select..." entry added after DataBind sits at index 0.
			objCategory.IntType=1;
			this.ddlCategory.DataSource=objCategory.CategorySelectAll();
			this.ddlCategory.DataValueField="intCategoryID";
			this.ddlCategory.DataTextField="vcCategory";
			this.ddlCategory.DataBind();
			this.ddlCategory.Items.Insert(0,"Select...");

			objCategory.dbclose();
			objCategory=null;
		}

		private void BindYears()
		{
			// A missing StartYear key makes the ToString call throw. If StartYear is 5 years
			// before the current year, ddlYear gets 6 entries, ending at the current year.
			int StartYear= int.Parse(ConfigurationSettings.AppSettings["StartYear"].ToString());

			for(int i=StartYear; i<=System.DateTime.Today.Year; i++)
				this.ddlYear.Items.Add(i.ToString());
			int j=0;
			this.ddlAYear.Items.Insert(j,"YYYY"); 
			// The upper bound is the current year plus 10 once that passes 2020. The list then
			// holds 11 years after "YYYY" at index 0.
			for(int i=System.DateTime.Today.Year; i<=Math.Max(2020, System.DateTime.Today.Year + 10); i++)
			{
				j=j+1;
				this.ddlAYear.Items.Insert(j,i.ToString());
			}
			this.ddlADay.Items.Insert(0,"DD");
			// Every month is offered days 1 to 31. A choice such as month 2 and day 30 is only
			// rejected when ibtnUpdate_Click builds the DateTime.
			for(int i=1; i<=31; i++)
				this.ddlADay.Items.Add(i.ToString());
		}
		
		private void BindMakes()
		{
			clsMake objMake=new clsMake();
			ddlMake.DataSource=objMake.MakeSelectAll();
			ddlMake.DataValueField="intMake";
			ddlMake.DataTextField="vcMake";
			ddlMake.DataBind();
			ddlMake.Items.Insert(0,"Select...");

			objMake.dbclose();
			objMake=null;
		}

		private void BindModels()
		{
			// Index 0 is the "Select..." entry, so a value above 0 means a real make is chosen.
			if(this.ddlMake.SelectedIndex>0)
			{
				clsModel objModel=new clsModel();
				objModel.IntMake=Convert.ToInt32(ddlMake.SelectedItem.Value);

				ddlModel.DataSource=objModel.ModelGet();
				ddlModel.DataValueField="intModel";
				ddlModel.DataTextField="vcModel";
				ddlModel.DataBind();

				objModel.dbclose();
				objModel=null;
				// A listed make with an empty make text box means the validator requires a
				// drop-down choice other than "Select...".
				if(txtMake.Text.Length==0)
				{
					rqlMake.ControlToValidate="ddlMake";
					rqlMake.InitialValue="Select...";
					rqlMake.ErrorMessage="Select Make";
				}
			}
			else
			{
				rqlMake.ControlToValidate="txtMake";
				rqlMake.InitialValue="";
				rqlMake.ErrorMessage="Enter Make"	;		
			}
			
			// Index 0 of ddlModel is "Select...", which the update handler reads as no model
			// chosen.
			ddlModel.Items.Insert(0,"Select...");
			

		}

		private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindModels();				
		}

		private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.Page.IsValid)
				if(ddlModel.SelectedIndex==0 && txtModel.Text.Length==0)
				{
					lblMessage.Visible=true;
					lblMessage.Text="Please Enter Model";
  				}
				else
				{			
					clsAdTitle objAdTitle=new clsAdTitle();
					Session["vid"]=Request.QueryString["aid"];
					objAdTitle.IntAdTitle=Convert.ToInt32(Session["vid"].ToString());
					if(chkAuctioned.Checked==true)
						objAdTitle.BAuction=true;
					else
						objAdTitle.BAuction=false;
					// The member id comes from the "mid" cookie, not from the listing.
					objAdTitle.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
					objAdTitle.VcTitle=txtTitle.Text.Trim();
					objAdTitle.MPrice=Convert.ToDecimal(txtPrice.Text);
					objAdTitle.VcStockNumber=txtStockNumber.Text.Trim();
					objAdTitle.VcYear=ddlYear.SelectedItem.Value;
					// A listed make takes priority, and VcMake is then cleared. With no listed
					// make, IntMake is not set and only the typed text is sent. The model below
					// follows the same rule.
					if(ddlMake.SelectedIndex>0)
					{	
						objAdTitle.IntMake=Convert.ToInt32(this.ddlMake.SelectedValue);	
						objAdTitle.VcMake="";	
					}
					else
						objAdTitle.VcMake=txtMake.Text.Trim();
			
					if(ddlModel.SelectedIndex>0)
					{
						objAdTitle.IntModel=Convert.ToInt32(ddlModel.SelectedValue);
						objAdTitle.VcModel="";
					}
					else
						objAdTitle.VcModel=txtModel.Text.Trim();
			
					objAdTitle.IntCategoryID=Convert.ToInt32(this.ddlCategory.SelectedValue);
					objAdTitle.VcEngine=txtEngine.Text;
					objAdTitle.VcTransmission=txtTransmission.Text;
					objAdTitle.VcInteriorColor=txtInterior.Text;
					objAdTitle.VcExteriorColor=txtExterior.Text;
					objAdTitle.VcMileage=txtMileage.Text;
					objAdTitle.VcPartName="";
					objAdTitle.VcDescription=txtDescription.Text;
                    try
                    {
                        // A date is built only when all three parts are chosen. Month 2, day 30
                        // makes the DateTime constructor throw, and the catch below shows "Invalid
                        // Expiry Date".
                        if (this.ddlAMonth.SelectedValue != "MM" && this.ddlADay.SelectedValue != "DD" && this.ddlAYear.SelectedValue != "YYYY")
                        {
                            DateTime dt = new DateTime(Convert.ToInt32(this.ddlAYear.SelectedValue), Convert.ToInt32(this.ddlAMonth.SelectedValue), Convert.ToInt32(this.ddlADay.SelectedValue));
                            objAdTitle.ExDate = dt;
                        }
                        else
                            objAdTitle.ExDate = Convert.ToDateTime("1/1/1753");

					    int VehicleUpdate=objAdTitle.VehicleUpdate();
						// VehicleUpdate returning 0 counts as success and leads to the photo page.
						// Any other value keeps the dealer on this form with a message.
						if(VehicleUpdate==0 )
						{
							objAdTitle.dbclose();
							objAdTitle=null;
							Response.Redirect("dealers_edit_photo_inventory.aspx");
						}
						else
						{
							objAdTitle.dbclose();
							objAdTitle=null;
							lblMessage.Visible=true;
							lblMessage.Text="Please check all the fields";
						}
                    }
                    catch (Exception)
                    {
                        // Every exception in the try block shows this message, including any
                        // thrown by VehicleUpdate, not only an invalid date.
                        lblMessage.Visible = true;
                        lblMessage.Text = "Invalid Expiry Date";                       
                    }
				}
}
    }
}
