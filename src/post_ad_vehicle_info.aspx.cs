/*
 * Collects the details of a new classified ad for a vehicle or a part, saves it, and sends the
 * member on to the photo upload or payment step. On the first request, Page_Load takes the ad type
 * from the query string or, failing that, the adType cookie, and stores it in ViewState. It then
 * adjusts labels and panels to that type, fills the year, make, category, part-type and state
 * lists, and prefills contact fields from the member's business record. On later postbacks
 * Page_Load returns at once, so the lists keep their items through view state, and the make and
 * category handlers rebind the dependent model and part-type lists. ibtnSubmit_Click copies every
 * field into a clsAdTitle and inserts the ad; for dealers it also records a zero-amount plan
 * update before redirecting.
 */
namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class post_ad_vehicle_info : System.Web.UI.Page
	{
		/// <summary>
		/// When checked, submit stores a price of -1 instead of reading txtPrice.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox cbPrice;
		protected System.Web.UI.WebControls.CompareValidator cmpPrice;
		protected System.Web.UI.WebControls.DropDownList ddlCategory;
		protected System.Web.UI.WebControls.DropDownList ddlMake;
		protected System.Web.UI.WebControls.DropDownList ddlModel;
		protected System.Web.UI.WebControls.DropDownList ddlPartType;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidPrice;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblCall;
		protected System.Web.UI.WebControls.Label lblCategory;
		protected System.Web.UI.WebControls.Label lblCInfo;
		protected System.Web.UI.WebControls.Label lblInfo;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblPartType;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.Panel pnlPartType;
		protected System.Web.UI.WebControls.Panel pnlVehicle;
		protected System.Web.UI.WebControls.Panel pnlVhlLocation;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlAdtitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlDescription;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMake;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPartType;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPrice;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdHV;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdPayment;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdReg;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdStepTitle;
		protected System.Web.UI.WebControls.TextBox txtAdtitle;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtEngine;
		protected System.Web.UI.WebControls.TextBox txtExterior;
		protected System.Web.UI.WebControls.TextBox txtInterior;
		protected System.Web.UI.WebControls.TextBox txtMake;
		protected System.Web.UI.WebControls.TextBox txtMileage;
		protected System.Web.UI.WebControls.TextBox txtModel;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtPrice;
		protected System.Web.UI.WebControls.TextBox txtTransmission;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
	
		#region " Bind Dropdowns "

		/// <summary>
		/// Ad types "2" and "4" are the part ads (they show pnlPartType), so they get category type
		/// 2. Every other value gets type 1, including the empty string Page_Load stores first.
		/// Page_Load must set ViewState["adType"] before calling this method, or the part
		/// categories are never chosen.
		/// </summary>
		private void BindCategories()
		{
			clsCategory cto=new clsCategory();
			if ( this.ViewState["adType"] != null && (this.ViewState["adType"].ToString() == "2" || this.ViewState["adType"].ToString() == "4"))
				cto.IntType = 2;
			else 
				cto.IntType = 1;
			ddlCategory.DataSource = cto.PresentCategories();
			ddlCategory.DataValueField = "intCategoryID";
			ddlCategory.DataTextField = "vcCategory";
			ddlCategory.DataBind();
			// The placeholder goes in after DataBind so that it sits at index 0, which is why the
			// code elsewhere treats SelectedIndex > 0 as a real choice.
			ddlCategory.Items.Insert(0,"Select...");
			cto.dbclose();
			cto=null;
		}

		private void BindMakes()
		{
			clsAdmin cto=new clsAdmin();
			ddlMake.DataSource=cto.GetMakes();
			ddlMake.DataValueField="intMake";
			ddlMake.DataTextField="vcMake";
			ddlMake.DataBind();

			// The "All Makes" entry returned by GetMakes is dropped so it cannot be chosen as the
			// make of an ad.
			ListItem li=ddlMake.Items.FindByText("All Makes");
			ddlMake.Items.Remove(li);

			ddlMake.Items.Insert(0,"Select...");	
			cto.dbclose();
			cto=null;
		}

		/// <summary>
		/// Rebinds the models for the chosen make and also retargets rqlMake. With a make chosen
		/// and no typed make, the validator checks ddlMake against the placeholder. With no make
		/// chosen, it requires txtMake instead. If a make is chosen and txtMake already has text,
		/// the validator is left as it was.
		/// </summary>
		private void BindModels()
		{
			ddlModel.Items.Clear();
			if(ddlMake.SelectedIndex>0)
			{
				clsModel cto=new clsModel();
				cto.IntMake=System.Convert.ToInt32(ddlMake.SelectedItem.Value);
				ddlModel.DataSource=cto.PresentModelsByMake();
				ddlModel.DataValueField="intModel";
				ddlModel.DataTextField="vcModel";
				ddlModel.DataBind();
				cto.dbclose();
				cto=null;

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
				rqlMake.ErrorMessage="Enter Make";
			}
			// The placeholder is added in both branches, so the model list always holds at least
			// "Select...".
			ddlModel.Items.Insert(0,"Select...");
		}

		private void BindPartTypes()
		{			
			ddlPartType.Items.Clear();			
			if(ddlCategory.SelectedIndex>0)
			{
				clsCategory cto=new clsCategory();
				// The selected category id is passed through IntType to pick that category's part
				// types.
				cto.IntType=System.Convert.ToInt32(ddlCategory.SelectedItem.Value);
				ddlPartType.DataSource=cto.PresentPartTypeOfCategory();	
				ddlPartType.DataValueField="intPartTypeID";
				ddlPartType.DataTextField="vcPartType";
				ddlPartType.DataBind();
				cto.dbclose();
				cto=null;
			}
			ddlPartType.Items.Insert(0,"Select...");
		}

		/// <summary>
		/// Appends the years from the StartYear app setting through next year inclusive. For
		/// example, a StartYear of N gives N, N+1, ... up to the current year plus one. Items are
		/// appended, not cleared, so the method is called only on the first request. A missing or
		/// non-integer setting makes this throw.
		/// </summary>
		private void BindYears()
		{
			System.DateTime dt=System.DateTime.Now.AddYears(1);
			for(int i=int.Parse(System.Configuration.ConfigurationSettings.AppSettings["StartYear"].ToString());i<=dt.Year;i++)
			{
				ddlYear.Items.Add(i.ToString()); 
			}
		}
		#endregion

		#region " EVENTS "

		private void chkPrice_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void ddlCategory_SelectedIndexChanged(object sender, System.EventArgs e)
		{		
			BindPartTypes();
		}

		private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindModels();
			// Moves the browser's focus to the freshly rebound model list after this postback.
			Page.RegisterStartupScript("SetFocus","<script>document.getElementById('"+ddlModel.ClientID+"').focus();</script>");
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				clsAdTitle cto=new clsAdTitle();	
				// The member id comes from the "mid" cookie, so this line fails if that cookie is
				// absent.
				cto.IntMemberId=System.Convert.ToInt32(this.Request.Cookies["mid"].Value);
				cto.BInventory=false;
				cto.VcStockNumber = "";
				cto.BAuction=true;
				cto.ExDate=System.Convert.ToDateTime("1/1/1753");
				cto.VcTitle=txtAdtitle.Text.Trim();

				// Price rule: -1 when the checkbox is set, the entered amount when there is one,
				// and 0 when the box is blank. Convert.ToDecimal throws on text that is not a
				// number.
				if(cbPrice.Checked)
					cto.MPrice=System.Convert.ToDecimal("-1");
				else
					if(txtPrice.Text != "")
					cto.MPrice=System.Convert.ToDecimal(txtPrice.Text);
				else
					cto.MPrice=System.Convert.ToDecimal(0);

				cto.VcYear=ddlYear.SelectedItem.Value;
				
				// A chosen make is saved by id with VcMake blanked; otherwise the typed make is
				// saved and IntMake is not set. The model below follows the same rule.
				if(ddlMake.SelectedIndex > 0)
				{
					cto.IntMake=System.Convert.ToInt32(ddlMake.SelectedValue);
					cto.VcMake = "";
				}
				else
				{
					cto.VcMake=txtMake.Text.Trim();
				}

				if(ddlModel.SelectedIndex>0)
				{
					cto.IntModel=System.Convert.ToInt32(ddlModel.SelectedValue);
					cto.VcModel = "";
				}
				else
				{
					cto.VcModel=txtModel.Text.Trim();
				}
				
				// The model must come from either the list or the text box. This check runs before
				// the insert, so returning here saves nothing.
				if(ddlModel.SelectedIndex==0 && txtModel.Text.Length==0)
				{
					lblMessage.Visible=true;
					lblMessage.Text="Please Enter Model";
					return;
				}

				// The placeholder's value is its own text "Select...", so this conversion throws
				// if no category is chosen.
				cto.IntCategoryID=System.Convert.ToInt32(ddlCategory.SelectedValue);
				cto.VcEngine=txtEngine.Text;
				cto.VcTransmission=txtTransmission.Text;
				cto.VcInteriorColor=txtInterior.Text;
				cto.VcExteriorColor=txtExterior.Text;
				cto.VcMileage=txtMileage.Text;
				// The part type is saved by its display text, not its id.
				if(ddlPartType.SelectedIndex>0)
					cto.VcPartName=ddlPartType.SelectedItem.Text;
				else
					cto.VcPartName="";
				// The description is HTML-escaped and its line breaks are turned into <br> by
				// parsetext before saving.
				cto.VcDescription=parsetext(txtDescription.Text,false);
				cto.VcCity=txtCity.Text;
				if(ddlState.SelectedIndex>0 )
					cto.VcState=ddlState.SelectedItem.Text;
				else
					cto.VcState="";
				cto.VcName="";
				cto.VcPhone=txtPhone.Text;
				cto.VcEmail="";

				// The code treats a return of 0 together with IntSuccess of 1 as a saved ad.
				// IntAdTitle then holds the new ad's id, which is written to the "adid" cookie
				// before either result is checked.
				int success = cto.AdTitleInsert();
				int adID = cto.IntAdTitle;
				Response.Cookies["adid"].Value = cto.IntAdTitle.ToString();
				if(success == 0)
				{
					
					// If the insert returns 0 but IntSuccess is not 1, nothing further happens and
					// the page renders again without a message.
					if(cto.IntSuccess==1)
					{
						cto.dbclose();		
						cto=null;
						// Dealers skip payment. A second clsAdTitle marks the new ad as paid under
						// plan 1 with status 2, a zero amount and the text "Success", and the
						// member goes straight to photo upload. Everyone else goes to the payment
						// page.
						if(Request.Cookies["cUserType"].Value=="dealer")
						{
						clsAdTitle cto1 = new clsAdTitle();
						cto1.IntAdTitle = adID;
						cto1.IntAdType = System.Convert.ToInt32(this.ViewState["adType"]);
						cto1.MPlanAmount = new decimal(0);
						cto1.VcBFirstName ="";
						cto1.VcBLastName ="";
						cto1.VcBEmail = "";
						cto1.VcBAddress = "";
						cto1.VcBCity = "";
						cto1.VcBState = "";
						cto1.IntBCountry =System.Convert.ToInt32(0);
						cto1.VcbZip = "";
						cto1.VcTransactionNo = "";
						cto1.VcSuccess = "Success";
						cto1.VcMessage = "Dealer Ad";
						cto1.IntAdPlan = 1;
						Response.Cookies["plan"].Value = "1";
						cto1.IntStatus = 2;
						// When Session holds an adid, the expiry is 365 days after the stored
						// Session exDate. Otherwise it is 365 days from now. Session["exDate"]
						// must be present whenever adid is.
						if(Session["adid"] != null)
						{
							System.DateTime dtTemp = System.Convert.ToDateTime(Session["exDate"].ToString());
							System.DateTime dtRenew = dtTemp.AddDays(365);
							cto1.ExDate = dtRenew;
						}
						else
							cto1.ExDate = System.DateTime.Now.AddDays(365);

						cto1.VcCouponCode = "";
						int success1 = cto1.AdTitlePayUpdate();
					
						Response.Redirect("post_ad_upload_photos.aspx");
						}
						else
						{
							Response.Redirect("post_ad_payment.aspx");
						}
						Response.Redirect("post_ad_payment.aspx");
					}
				}
				else
				{
					// This branch runs when AdTitleInsert returns a non-zero value.
					cto.dbclose();		
					cto=null;
					lblMessage.Visible=true;
					lblMessage.Text="Please check all the fields";
				}
			}			
		}
		#endregion

		#region " WEB FORM DESIGNER GENERATED CODE "
	
		/// <summary>
		/// Wires the control events and the Load handler. OnInit runs this before Load and before
		/// any postback events fire.
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlMake.SelectedIndexChanged += new System.EventHandler(this.ddlMake_SelectedIndexChanged);
			this.ddlCategory.SelectedIndexChanged += new System.EventHandler(this.ddlCategory_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		/// <summary>
		///		Raises OnInit event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		#region " Page Load"
		/// <summary>
		/// The dealer checks and the two cookie reads on submit assume that this first request ran
		/// and that the cookies it relies on exist.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			txtPrice.Attributes.Add("onChange","fnPriceChange()");
			// On a postback nothing is rebuilt here. List items, panel visibility and label text
			// come back from view state, and the event handlers run afterward.
			if (Page.IsPostBack)
			{
				return;
			}
			if(!Page.IsPostBack)
			{
				Page.RegisterStartupScript("SetFocus","<script>document.getElementById('"+ibtnSubmit.ClientID+"').focus();</script>");
				
				// Giving adType an empty value keeps the later ToString calls on
				// ViewState["adType"] from hitting null.
				this.ViewState["adType"] = "";

				if(Request.QueryString["plan"] != null)
				{
					// The plan chosen earlier in the flow is carried forward in a cookie.
					Response.Cookies["plan"].Value = Request.QueryString["plan"].ToString();
				}
				
				// Check wether user is authenticated or not
				// if no such user is logged then redirect the 
				// user to post_ad_login page with the current page
				// name as 'returnurl' so that once the user gets logged in
				// control is sent back to this very page

				if(User.Identity.IsAuthenticated==false)
				{
					Response.Redirect("post_ad_login.aspx?returnurl=post_ad_vehicle_info.aspx");
				}
				// Dealers see a three-step flow, so the cells for the skipped steps are hidden.
				// Other members see the six-step flow.
				if(Request.Cookies["cUserType"] != null && Request.Cookies["cUserType"].Value=="dealer")
				{
					tdHV.Style.Add("display","none");
					tdPayment.Style.Add("display","none");
					tdReg.Style.Add("display","none");
					tdStepTitle.InnerHtml = "<b>Step 2 of 3</b>";
				}
				else
				{
					tdHV.Style.Add("display","block");
					tdPayment.Style.Add("display","block");
					tdReg.Style.Add("display","block");
					tdStepTitle.InnerHtml = "<b>Step 4 of 6</b>";
				}
				bool isQS = false;
				// An adtype in the query string takes priority and is also written to the adType
				// cookie, so later visits without it reuse the same type. Types 1 and 3 are
				// vehicle ads and 2 and 4 are part ads; 3 and 4 hide the location panel. The part
				// types turn on AutoPostBack for the category list so that
				// ddlCategory_SelectedIndexChanged can refresh the part types.
				if(Request.QueryString["adtype"] != null)
				{
					isQS = true;
					if( Request.QueryString["adtype"].ToString() == "1" )
					{
						Response.Cookies["adType"].Value="1";						
						this.ViewState["adType"] = "1";
						lblInfo.Text="Vehicle Information";
						this.lblCategory.Text="Vehicle Category";
						pnlPartType.Visible = false;
						pnlVehicle.Visible = true;
						pnlVhlLocation.Visible = true;
						lblLocation.Text = "Vehicle Location";
						lblCInfo.Text="Contact Information to Display";

					}
					if( Request.QueryString["adtype"].ToString() == "2" )
					{
						Response.Cookies["adType"].Value="2";		
						this.ViewState["adType"] = "2";
						lblInfo.Text="Part Information";
						this.lblCategory.Text="Part Category";
						rqlCategory.ErrorMessage = "Part Category";
						pnlPartType.Visible = true;
						pnlVehicle.Visible = false;
						pnlVhlLocation.Visible = true;
						lblLocation.Text = "Part Location";
						lblCInfo.Text="Contact Information to Display";
						
						ddlCategory.AutoPostBack= true;
					}
					if(Request.QueryString["adtype"].ToString() == "3")
					{
						Response.Cookies["adType"].Value="3";						
						this.ViewState["adType"] = "3";
						lblInfo.Text="Vehicle Information";
						this.lblCategory.Text="Vehicle Category";
						pnlPartType.Visible = false;
						pnlVehicle.Visible = true; 
						pnlVhlLocation.Visible = false;

						lblCInfo.Text="Contact Information";
					}
					if( Request.QueryString["adtype"].ToString() == "4" )
					{
						Response.Cookies["adType"].Value="4";							
						this.ViewState["adType"] = "4";
						lblInfo.Text="Part Information";
						this.lblCategory.Text="Part Category";
						pnlVhlLocation.Visible = false;
						rqlCategory.ErrorMessage = "Part Category";
						pnlPartType.Visible = true;
						pnlVehicle.Visible = false;
						ddlCategory.AutoPostBack= true;
						lblCInfo.Text="Contact Information";
					}
				}	
				// With neither a query-string type nor a cookie, none of the lists are bound and
				// the form renders empty.
				if(Request.Cookies["adType"] != null || isQS)
				{
					// The cookie fallback repeats the query-string branches, except that it does
					// not rewrite the cookie.
					if(! isQS)
					{
						if(Request.Cookies["adType"].Value == "1")
						{
							this.ViewState["adType"] = "1";
							lblInfo.Text="Vehicle Information";
							this.lblCategory.Text="Vehicle Category";
							pnlPartType.Visible = false;
							pnlVehicle.Visible = true;
							pnlVhlLocation.Visible = true;
							lblLocation.Text = "Vehicle Location";
							lblCInfo.Text="Contact Information to Display";
						}
						else if(Request.Cookies["adType"].Value == "2")
						{
							this.ViewState["adType"] = "2";
							lblInfo.Text="Part Information";
							this.lblCategory.Text="Part Category";
							rqlCategory.ErrorMessage = "Part Category";
							pnlPartType.Visible = true;
							pnlVehicle.Visible = false;
							pnlVhlLocation.Visible = true;
							lblLocation.Text = "Part Location";
							lblCInfo.Text="Contact Information to Display";
							ddlCategory.AutoPostBack= true;
						}
						else if(Request.Cookies["adType"].Value == "3")
						{
							this.ViewState["adType"] = "3";
							lblInfo.Text="Vehicle Information";
							this.lblCategory.Text="Vehicle Category";
							pnlPartType.Visible = false;
							pnlVehicle.Visible = true; 
							pnlVhlLocation.Visible = false;
							lblCInfo.Text="Contact Information";
						}
						else if(Request.Cookies["adType"].Value == "4")
						{
							this.ViewState["adType"] = "4";
							lblInfo.Text="Part Information";
							this.lblCategory.Text="Part Category";
							pnlVhlLocation.Visible = false;
							rqlCategory.ErrorMessage = "Part Category";
							pnlPartType.Visible = true;
							pnlVehicle.Visible = false;
							lblLocation.Text = "Part Location";
							ddlCategory.AutoPostBack= true;
							lblCInfo.Text="Contact Information";
						}
					}
					// Types 3 and 4 hide the price entry and disable its validators, showing
					// lblPrice instead.
					if (this.ViewState["adType"].ToString() == "3" || this.ViewState["adType"].ToString() == "4" ) 
					{
						txtPrice.Visible = false;
						rqlPrice.Enabled = false;
						cmpPrice.Enabled = false;
						cbPrice.Visible = false;
						lblCall.Visible = false;
						lblPrice.Visible = true;
					}
					// Order matters: BindCategories reads ViewState["adType"] set above. On the
					// first request no category is chosen yet, so BindPartTypes only adds the
					// placeholder.
					BindYears();
					BindMakes();
					BindCategories();
					BindPartTypes();

					if(Request.Cookies["cUserType"] != null)
					{
						if(Request.Cookies["mid"] != null)
						{			
								
							clsBusinessCategory cto=new clsBusinessCategory();
							cto.IntMemberId=System.Convert.ToInt32(Request.Cookies["mid"].Value);
							SqlDataReader dr2=cto.GetMembersBuisnessDetails();
							// If several rows come back, the last non-null value of each column
							// wins. intCountry is read before vcState because StateGet rebinds
							// ddlState, which would discard a state selected earlier.
							if(dr2.HasRows)
								while(dr2.Read())
							{
									
								if(dr2["vcPhone"] != System.DBNull.Value)
									txtPhone.Text=dr2["vcPhone"].ToString();					
								if(dr2["vcCity"] != System.DBNull.Value)
									txtCity.Text=dr2["vcCity"].ToString();											
								if(dr2["intCountry"] !=System.DBNull.Value)
									StateGet(dr2["intCountry"].ToString());
								// If the stored state name is not in the list, FindByText gives
								// null and IndexOf gives -1, which clears the selection.
								if(dr2["vcState"] != System.DBNull.Value)
									ddlState.SelectedIndex=ddlState.Items.IndexOf(ddlState.Items.FindByText((string)dr2["vcState"]));
							}
							else
							{
								// Members with no business record get the state list for the
								// country value "233" and empty phone and city fields.
								StateGet("233");
								txtPhone.Text="";
								txtCity.Text="";
							}
							dr2.Close();											
							cto.dbclose();
							cto= null;
						
						}
						// Caps on active ads for dealers: plan 1 allows 12, plan 2 allows 24 and
						// plan 3 allows 48. For example, plan 2 with 23 active ads may post, while
						// at 24 the submit button is hidden. Any other plan value, including 0
						// when no row is found, has no cap.
						if(Request.Cookies["cUserType"].Value == "dealer")
						{
							int memberPlan = 0;
							int intAdCount = 0;
							Session["hvtSubscribe"] = "0";
							if(Request.Cookies["mid"] != null)
							{
								clsMember cto = new clsMember();
								cto.IntMemberId = System.Convert.ToInt32(Request.Cookies["mid"].Value);
								SqlDataReader dr=cto.GetAdStatusForDealer();
								if(dr.HasRows)
								{
									while(dr.Read())
									{
										if(dr["intPlantype"] != System.DBNull.Value)
											memberPlan = System.Convert.ToInt32(dr["intPlantype"].ToString());
										if(dr["intActiveCount"] != System.DBNull.Value)
											intAdCount = System.Convert.ToInt32(dr["intActiveCount"].ToString());
									}
									dr.Close();
								}
								cto.dbclose();		
								cto=null;
							}
							if(memberPlan == 1 && intAdCount >= 12)
							{
								lblMessage.Text = "No more AD placement. Please upgrade your plan.";
								lblMessage.Visible = true;
								ibtnSubmit.Visible = false;
							}
							else if(memberPlan == 2 && intAdCount >= 24)
							{
								lblMessage.Text = "No more AD placement. Please upgrade your plan.";
								lblMessage.Visible = true;
								ibtnSubmit.Visible = false;
							}
							else if(memberPlan == 3 &&intAdCount >= 48)
							{
								lblMessage.Text = "No more AD placement. Please upgrade your plan.";
								lblMessage.Visible = true;
								ibtnSubmit.Visible = false;
							}
						}
					}
				}
			}
		}
		#endregion

		#region " Methods "
		/// <summary>
		/// Prepares text for display as HTML. Each pair of spaces becomes one &amp;nbsp;, so three
		/// spaces become &amp;nbsp; followed by a space. When allow is false it escapes &lt;, &gt;
		/// and the double quote, but not &amp;. Each line then gets a trailing &lt;br&gt;. For
		/// example, "a  b" followed by a newline and "c" becomes
		/// "a&amp;nbsp;b&lt;br&gt;c&lt;br&gt;", and an empty string returns empty.
		/// </summary>
		public static string parsetext(string text, bool allow)
		{

			System.Text.StringBuilder sb = new System.Text.StringBuilder(text);
			sb.Replace("  ","&nbsp;");

			if(!allow)
			{
				sb.Replace("<","&lt;");
				sb.Replace(">","&gt;");
				sb.Replace("\"","&quot;");
			}

			
			System.IO.StringReader sr = new System.IO.StringReader(sb.ToString());
			System.IO.StringWriter sw = new System.IO.StringWriter();

			// Peek returns -1 only at the end of the input, so every line, including the last one,
			// ends in <br>.
			while(sr.Peek() > -1)
				sw.Write(sr.ReadLine() + "<br>");

			return sw.GetStringBuilder().ToString();
		}

		/// <summary>
		/// The country value is passed through VcCountryname. DataBind replaces the earlier items,
		/// so repeated calls do not pile up entries. The list always ends with the placeholder
		/// inserted at index 0 and selected.
		/// </summary>
		public void StateGet(string intCountry)
		{
			clsGeneral cto=new clsGeneral();
			cto.VcCountryname = intCountry;
			ddlState.DataSource=cto.StateGet();
			ddlState.DataTextField="vcStateName";
			ddlState.DataValueField="intStateID";
			ddlState.DataBind();
			ddlState.Items.Insert(0,"Select...");
			ddlState.SelectedIndex=0;
			cto.dbclose();
			cto=null;			
		}
		#endregion

	}
}
