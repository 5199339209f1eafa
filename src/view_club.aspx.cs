/*
 * Shows the details of one club chosen by the clid query value. On the first request Page_Load
 * asks clsClubCategory for the club's record and copies each non-null column into a label, while
 * gathering the year range and logo file name in local strings. Those are applied after the reader
 * closes. If no rows come back, the object's error message is shown instead. The connection is
 * closed on both paths, and postbacks do not query again.
 */
namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for view_club.
	/// </summary>
	public class view_club : System.Web.UI.Page 
	{
		#region "Variables..."
		#region "Page Objects..."
		protected System.Web.UI.WebControls.DropDownList drpNewsLetter;
		protected System.Web.UI.WebControls.HyperLink hypWebsite;
		protected System.Web.UI.WebControls.Image imgAbout;
		protected System.Web.UI.WebControls.Label lblAbout;
		protected System.Web.UI.WebControls.Label lblAffiliate;
		protected System.Web.UI.WebControls.Label lblCAddress1;
		protected System.Web.UI.WebControls.Label lblCAddress2;
		protected System.Web.UI.WebControls.Label lblCategory;
		protected System.Web.UI.WebControls.Label lblCEmail;
		protected System.Web.UI.WebControls.Label lblCFirstName;
		protected System.Web.UI.WebControls.Label lblCity;
		protected System.Web.UI.WebControls.Label lblCLastName;
		protected System.Web.UI.WebControls.Label lblClubName;
		protected System.Web.UI.WebControls.Label lblCountry;
		protected System.Web.UI.WebControls.Label lblDues;
		protected System.Web.UI.WebControls.Label lblFax;
		protected System.Web.UI.WebControls.Label lblFounded;
		protected System.Web.UI.WebControls.Label lblMake;
		protected System.Web.UI.WebControls.Label lblModel;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Label lblNewsletter;
		protected System.Web.UI.WebControls.Label lblNoMembers;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblRefCode;
		protected System.Web.UI.WebControls.Label lblRestrictions;
		protected System.Web.UI.WebControls.Label lblState;
		protected System.Web.UI.WebControls.Label lblYear;
		protected System.Web.UI.WebControls.Label lblZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator RedrpNewsLetter;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtDues;
		protected System.Web.UI.WebControls.TextBox txtDues;
		#endregion
		#endregion

		#region "Web Form Designer generated code..."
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region "Page_Load..."
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(this.Page.IsPostBack == false)
			{
				clsClubCategory ObjCategory;
				ObjCategory = new clsClubCategory();
				
				// A missing clid is a null string, which Convert.ToInt32 turns into 0, so club 0
				// is then requested.
				ObjCategory.IntClub = System.Convert.ToInt32(Request.QueryString["clid"]);

				SqlDataReader dr = ObjCategory.GetClubDetails();
					
				// Both collect values across the read loop and reach the controls only after the
				// reader closes.
				string strYear = "";
				string strImage = "";
				
				if(dr.HasRows)
				{
					while(dr.Read())
					{
						if(dr["vcClub"] != System.DBNull.Value)
							lblClubName.Text = dr["vcClub"].ToString();

						if(dr["dtFound"] != System.DBNull.Value)
							lblFounded.Text = dr["dtFound"].ToString();
						
						if(dr["vcAffliation"] != System.DBNull.Value)
							lblAffiliate.Text = dr["vcAffliation"].ToString();
						
						// Trim removes only leading and trailing commas: ,Coupe,Sedan, becomes
						// Coupe,Sedan and inner commas stay.
						if(dr["vcCategories"] != System.DBNull.Value)
							lblCategory.Text = dr["vcCategories"].ToString().Trim(new Char [] {','});
						
						// With from value F and to value T the range reads F - T; F alone reads F,
						// and T alone reads " - T" with a leading dash.
						if(dr["dtFDate"] != System.DBNull.Value)
							strYear = dr["dtFDate"].ToString();
						
						if(dr["dtTDate"] != System.DBNull.Value)
							strYear = strYear + " - " + dr["dtTDate"].ToString();
						
						if(dr["vcMakes"] != System.DBNull.Value)
							lblMake.Text = dr["vcMakes"].ToString().Trim(new Char [] {','});

						// Null or empty makes fall back to All Makes. A list of only commas trims
						// to an empty label, but its raw length is not under 1, so the label stays
						// empty; models below follow the same rule.
						if(dr["vcMakes"] == System.DBNull.Value || dr["vcMakes"].ToString().Length < 1)
							lblMake.Text = "All Makes";
						
						if(dr["vcModels"] != System.DBNull.Value)
							lblModel.Text = dr["vcModels"].ToString().Trim(new Char [] {','});

						if(dr["vcModels"] == System.DBNull.Value || dr["vcModels"].ToString().Length < 1)
							lblModel.Text = "All Models";

						if(dr["vcNoMember"] != System.DBNull.Value)
							lblNoMembers.Text = dr["vcNoMember"].ToString();

						if(dr["vcRestriction"] != System.DBNull.Value)
							lblRestrictions.Text = dr["vcRestriction"].ToString();

						// Codes 1 to 5 map to No, Monthly, Quarterly, Semi Annual and Annual; any
						// other code leaves the label unchanged.
						if(dr["intNewsLetter"] != System.DBNull.Value)
							if(System.Convert.ToInt32(dr["intNewsLetter"].ToString()) == 1)
								lblNewsletter.Text = "No";
							else if(System.Convert.ToInt32(dr["intNewsLetter"].ToString()) == 2)
								lblNewsletter.Text = "Yes - Monthly";
							else if(System.Convert.ToInt32(dr["intNewsLetter"].ToString()) == 3)
								lblNewsletter.Text = "Yes - Quarterly";
							else if(System.Convert.ToInt32(dr["intNewsLetter"].ToString()) == 4)
								lblNewsletter.Text = "Yes - Semi Annual";
							else if(System.Convert.ToInt32(dr["intNewsLetter"].ToString()) == 5)
								lblNewsletter.Text = "Yes - Annual";							

						if(dr["vcDues"] != System.DBNull.Value)
							lblDues.Text = dr["vcDues"].ToString();

						if(dr["vcReferralCode"] != System.DBNull.Value)
							lblRefCode.Text = dr["vcReferralCode"].ToString();

						if(dr["vcAbout"] != System.DBNull.Value)
							lblAbout.Text = dr["vcAbout"].ToString();

						if(dr["vcImage"] != System.DBNull.Value)
							strImage = dr["vcImage"].ToString();
					
						if(dr["vcFirstName"] != System.DBNull.Value)
							lblCFirstName.Text = dr["vcFirstName"].ToString();
						
						if(dr["vcLastName"] != System.DBNull.Value)
							lblCLastName.Text = dr["vcLastName"].ToString();
						
						if(dr["vcEmail"] != System.DBNull.Value)
							lblCEmail.Text = dr["vcEmail"].ToString();

						if(dr["vcStreet1"] != System.DBNull.Value)
							lblCAddress1.Text = dr["vcStreet1"].ToString();
						
						if(dr["vcStreet2"] != System.DBNull.Value)
							lblCAddress2.Text = dr["vcStreet2"].ToString();
						
						if(dr["vcCity"] != System.DBNull.Value)
							lblCity.Text = dr["vcCity"].ToString();
						
						if(dr["vcState"] != System.DBNull.Value)
							lblState.Text = dr["vcState"].ToString();
						
						if(dr["vcZip"] != System.DBNull.Value)
							lblZip.Text = dr["vcZip"].ToString();
						
						if(dr["vcPhone"] != System.DBNull.Value)
							lblPhone.Text = dr["vcPhone"].ToString();

						if(dr["vcFax"] != System.DBNull.Value)
							lblFax.Text = dr["vcFax"].ToString();

						if(dr["Cname"] != System.DBNull.Value)
							lblCountry.Text = dr["Cname"].ToString();

						if(dr["vcWebsite"] != System.DBNull.Value)
						{
							hypWebsite.Text = dr["vcWebsite"].ToString();
							string strWebsite = dr["vcWebsite"].ToString().Trim().ToLower();
							if(strWebsite.IndexOf(':') < 0 || strWebsite.StartsWith("http://") || strWebsite.StartsWith("https://"))
								hypWebsite.NavigateUrl = dr["vcWebsite"].ToString();
						}
					}

					dr.Close();

					// Set after the loop, so the range reflects the last row read.
					lblYear.Text = strYear;

					// The logo path joins the ClubPath app setting and the trimmed file name below
					// the parent folder; with no image a placeholder picture is used.
					if(strImage != "")
						imgAbout.ImageUrl = "../" + System.Configuration.ConfigurationSettings.AppSettings["ClubPath"] + "/" + strImage.ToString().Trim();
					else
						imgAbout.ImageUrl = "../images/no-photo.jpg";

				}
				else
					lblMsg.Text = ObjCategory.VcErrorMsg;

				// Reached on both branches, so the connection is closed whether or not the club
				// was found.
				ObjCategory.dbclose();
				ObjCategory = null;
			}
		}
		#endregion	
	}
}
