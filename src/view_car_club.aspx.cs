/*
 * Renders a public profile page for one car club, chosen by the clid query-string value. Club
 * details go into labels, the member list into a sortable, paged grid, and member photos into a
 * JavaScript slide array written as raw script into a label. On first load the page fills the
 * details, members and slide array, then registers a startup script that calls fillup() and shows
 * the conveyor element when the grid has rows. Sort column and direction persist across postbacks
 * in two hidden fields, which the sort links and the pager read back before each rebind.
 */
namespace Classic
{
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
public class view_car_club		: System.Web.UI.Page
{
	#region Variables
	/// <summary>
	/// The startup scripts find this element by the id 'conveyor' and set its display to block.
	/// </summary>
	protected HtmlGenericControl conveyor;
	/// <summary>
	/// Holds the generated slide-array script; a Label renders its Text as markup without encoding
	/// it.
	/// </summary>
	protected System.Web.UI.WebControls.Label lblDispImages;
	protected DataGrid dgFriends;
	protected Label lblAffiliate;
	protected Label lblMake;
	protected Label lblModel;
	protected Label lblRestrictions;
	protected Label lblNoMembers;
	protected Label lblCategory;
	protected Label lblClubName;
	protected Label lblFounded;
	protected Label lblMsg;
	protected Label lblNewsletter;
	protected Label lblDues;
	protected Label lblAbout;
	protected Label lblCFirstName;
	protected Label lblCLastName;
	protected Label lblCEmail;
	protected Label lblCAddress1;
	protected Label lblCAddress2;
	protected Label lblCity;
	protected Label lblState;
	protected Label lblMsgDg;
	protected Label lblZip;
	protected Label lblCPhone;
	protected Label lblCFax;
	protected Label lblCountry;
	protected Label lblYear;
	protected Label lblReferralCode;
	protected HyperLink hypWebsite;
	protected HyperLink hlnkAffiliate;
	protected ImageButton hlnkContactUs;
	protected HyperLink hlnkMeetMembers;
	/// <summary>
	/// Column name of the current sort; GetClubMembers writes it and the pager passes it back so
	/// paging keeps the order.
	/// </summary>
	protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
	/// <summary>
	/// Current sort direction, cycled by fnSortOrder; it is empty on the first load.
	/// </summary>
	protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
	protected System.Web.UI.HtmlControls.HtmlInputHidden hid_Image_Scroll;
	protected System.Web.UI.HtmlControls.HtmlInputHidden hid_Total_Images;
	protected System.Web.UI.WebControls.Image imgAbout;
	protected System.Web.UI.WebControls.LinkButton lbtnMemberShip;
	protected System.Web.UI.WebControls.LinkButton lbtnUserName;
	protected System.Web.UI.WebControls.LinkButton lbtnLocation;
	protected rightbannerad Rightbannerad1;
	#endregion
	/// <summary>
	/// View over the latest member table, replaced on every GetClubMembers call and used as the
	/// grid's data source.
	/// </summary>
	private DataView dv;
	#region Functions

	/// <summary>
	/// Wires the contact button, the grid pager and Load; the sort link handlers are not attached
	/// here.
	/// </summary>
	private void InitializeComponent()
	{    
		this.hlnkContactUs.Click += new System.Web.UI.ImageClickEventHandler(this.hlnkContactUs_Click);
		this.dgFriends.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgFriends_PageIndexChanged);
		this.Load += new System.EventHandler(this.Page_Load);
	}
	#endregion
	
	protected override void OnInit(EventArgs e)
	{
		//
		// CODEGEN: This call is required by the ASP.NET Web Form Designer.
		//
		InitializeComponent();
		// Handlers are attached before base.OnInit so Load is hooked before it fires.
		base.OnInit(e);
	}
	private void Page_Load(object sender, System.EventArgs e)
	{
		// Tells the banner control which page it is on, on every request including postbacks.
		Rightbannerad1.VcPage="view_car_club.aspx";
		if(!Page.IsPostBack)
		{
			GetClubDetails();
			GetClubMembers(""); 
			CsToJsArray();
			//Register the startup script
			string strScript="";
			strScript="<Script language='javascript'>";
			
			//Function for setting the Image scroll
			strScript=strScript + "fillup();";
			// GetClubMembers hides the grid when the club has no members, so the conveyor stays
			// hidden then.
			if(dgFriends.Visible==true)
				strScript=strScript + "document.getElementById('conveyor').style.display='block';";
			
			strScript=strScript +"</script>";
			RegisterStartupScript("key2", strScript);
		
		}
		else
		{
			//Register the startup script
			CsToJsArray();
			// On postback the slide array is rebuilt and the conveyor is shown without checking
			// whether the grid is visible.
			string strScript="";
			strScript="<Script language='javascript'>";
			
			//Function for setting the Image scroll
			strScript=strScript + "fillup();document.getElementById('conveyor').style.display='block';</script>";
			// Uses the same key as the first-load branch; only one branch runs per request.
			RegisterStartupScript("key2", strScript);
		}
	}
	#region Event Handling

	public void CsToJsArray()
	{
		
		int i;
		clsClubCategory objClub=new clsClubCategory();
		DataSet ds=new DataSet();

		// Copy the result as we don't want to alter the original!
		DataTable originalDataTable = objClub.GetALLMembersForClub(Convert.ToInt32(Request.QueryString["clid"])).Tables[0].Copy();

		string script = "";
		script += "<script language=JavaScript>\n" +
			"var leftrightslide=new Array();\n" +
			"var finalslide='';\n" +
			"var dvWidth=645;\n" +
			"var dvHeight=92;\n" +
			"var dvSilderGap = 5;" + "\n";

		// With one to five members the array is padded by cycling through the rows so the slider
		// has enough images. Zero members, or six and more, get one entry per row; zero yields
		// dvTotalImages = 0 and an empty array.
		if ((originalDataTable.Rows.Count!= 0)    &&    (originalDataTable.Rows.Count< 6))			
		{
			int Images=0;

			// One to three members give 6 slots, four give 8 and five give 10; the range check
			// above keeps Images from staying 0.
			switch (originalDataTable.Rows.Count) 
			{
				case 3:
					Images  = 6;
					break;
				case 2:
					Images = 6;
					break;
				case 1:
					Images = 6;
					break; 
			}

			switch (originalDataTable.Rows.Count) 
			{
				case 4:	
					Images  = 8;
					break;
				case 5:	
					Images  = 10;
					break;
			}

			script += "var dvTotalImages = "+Images+";" + "\n";

			// i % Rows.Count repeats the members in order: with 2 members, slots 0–5 use rows
			// 0,1,0,1,0,1.
			for (i = 0; i < Images; i++)
			{
				// Every database value goes through JsAttribute, and image names are URL-encoded
				// first, because they land inside a single-quoted JavaScript string that holds an
				// HTML attribute.
				script+= "leftrightslide["+ i + "] = '<a href=members_profile.aspx?prfid="+JsAttribute(originalDataTable.Rows[i% originalDataTable.Rows.Count]["intMemberId"].ToString())+"><img id=\"imgPhoto"+i+"\" src=\"MakeThumbNail.aspx?h=120&w=90&prof="+JsAttribute(HttpUtility.UrlEncode(ConfigurationSettings.AppSettings["CommunityPath"]+"/"+originalDataTable.Rows[i% originalDataTable.Rows.Count]["vcImage"].ToString()))+"&img="+JsAttribute(HttpUtility.UrlEncode(originalDataTable.Rows[i% originalDataTable.Rows.Count]["vcImage"].ToString()))+"\" border=\"1\" Title=\""+JsAttribute(originalDataTable.Rows[i% originalDataTable.Rows.Count]["vcImage"].ToString())+"\" ;></a>'\n";					
			}
		}
		else
		{
			script += "var dvTotalImages = "+originalDataTable.Rows.Count+";" + "\n";

			for (i = 0; i < originalDataTable.Rows.Count; i++)
			{
				script += "leftrightslide["+ i + "] = '<a href=members_profile.aspx?prfid="+JsAttribute(originalDataTable.Rows[i]["intMemberId"].ToString())+"><img id=\"imgPhoto"+i+"\" src=\"MakeThumbNail.aspx?h=120&w=90&prof="+JsAttribute(HttpUtility.UrlEncode(ConfigurationSettings.AppSettings["CommunityPath"]+"/"+originalDataTable.Rows[i]["vcImage"].ToString()))+"&img="+JsAttribute(HttpUtility.UrlEncode(originalDataTable.Rows[i]["vcImage"].ToString()))+"\" border=\"1\" Title=\""+JsAttribute(originalDataTable.Rows[i]["vcImage"].ToString())+"\" ;></a>'\n";					
			}

		}
		script += "</script>";
		lblDispImages.Text= script;
		// Closes the helper's connection after the table has been copied.
		objClub.dbclose();
		objClub=null;
	}
	/// <summary>
	/// Pages with an empty sort expression, so the grid falls back to intMemberId in the current
	/// direction.
	/// </summary>
	private void dgFriends_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
		dgFriends.CurrentPageIndex = e.NewPageIndex;
		GetClubMembers("");
	}
	private void dgFriends_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
		// Ignores page indexes below zero or above PageCount before rebinding.
		if (e.NewPageIndex >= 0 && e.NewPageIndex <= dgFriends.PageCount)
		{
			dgFriends.CurrentPageIndex = e.NewPageIndex;

			// Passing the stored column keeps the current sort; the direction is not toggled here.
			GetClubMembers(hdnSort.Value);
		}
	}
	
	/// <summary>
	/// Encodes a value for an HTML attribute inside a single-quoted JavaScript string. After
	/// attribute encoding, &lt; and ' become entities so the string cannot be closed early.
	/// Backslashes are doubled so they stay literal, CR is dropped and LF becomes a space, because
	/// a JavaScript string literal cannot span lines.
	/// </summary>
	private static string JsAttribute(string value)
	{
		return HttpUtility.HtmlAttributeEncode(value).Replace("<","&lt;").Replace("'","&#39;").Replace("\\","\\\\").Replace("\r","").Replace("\n"," ");
	}

	/// <summary>
	/// Keeps a link only if it is absolute http or https, or has no scheme. The trimmed value is
	/// parsed first; when it is not absolute, a colon counts as a scheme unless a /, ? or # comes
	/// before it. For example, 'club.org/a:b' is kept because '/' precedes ':'. The untrimmed input
	/// is returned, and rejected input becomes an empty string.
	/// </summary>
	private static string WebsiteUrl(string url)
	{
		string value = url.Trim();
		Uri uri;
		if (Uri.TryCreate(value, UriKind.Absolute, out uri))
			return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) ? url : "";
		int colon = value.IndexOf(':');
		int end = value.IndexOfAny(new char[] { '/', '?', '#' });
		return (colon < 0 || (end >= 0 && end < colon)) ? url : "";
	}

	/// <summary>
	/// Cycles the direction: empty becomes ASC, ASC becomes DESC and DESC becomes ASC; any other
	/// value is left as it is.
	/// </summary>
	public void fnSortOrder()
	{
		if(hdnSortOrder.Value == "")
			hdnSortOrder.Value = "ASC";
		else if(hdnSortOrder.Value == "ASC")
			hdnSortOrder.Value = "DESC";
		else if(hdnSortOrder.Value == "DESC")
			hdnSortOrder.Value = "ASC";			
	}
	#endregion

	#region Functions
	/// <summary>
	/// Reads the club's row by clid and copies each non-null column into its control, HTML-encoding
	/// the text. When no row comes back, the helper's error message is shown instead.
	/// </summary>
	public void GetClubDetails()
	{
		clsClubCategory objClub=new clsClubCategory();
		objClub.IntClub=Convert.ToInt32(Request.QueryString["clid"]);
		SqlDataReader dr=objClub.GetClubDetails();
		string strDate="";
		string strImage="";
		if(dr.HasRows==true)
		{
			// If several rows come back, later rows overwrite the earlier values.
			while(dr.Read())
			{
				if(dr["vcClub"]!=System.DBNull.Value)
					lblClubName.Text=HttpUtility.HtmlEncode(dr["vcClub"].ToString());
				if(dr["dtFound"]!=System.DBNull.Value)
					lblFounded.Text=dr["dtFound"].ToString();
				if(dr["vcAffliation"]!=System.DBNull.Value)
				{
					lblAffiliate.Text=HttpUtility.HtmlEncode(dr["vcAffliation"].ToString());
					hlnkAffiliate.Text =HttpUtility.HtmlEncode(dr["vcAffliation"].ToString());
				}
				if(dr["intClubAffliateId"]!=System.DBNull.Value)
					hlnkAffiliate.NavigateUrl="view_car_club.aspx?clid="+dr["intClubAffliateId"].ToString();
				if(dr["vcCategories"]!=System.DBNull.Value)
					lblCategory.Text=HttpUtility.HtmlEncode(dr["vcCategories"].ToString().Trim(',')); 
				if(dr["dtFDate"]!=System.DBNull.Value)
					strDate=dr["dtFDate"].ToString();
				// The year text is 'from - to'; with only the end date present it starts with ' -
				// '.
				if(dr["dtTDate"]!=System.DBNull.Value)
					strDate=strDate+" - " + dr["dtTDate"].ToString();
				if(dr["vcMakes"]!=System.DBNull.Value)
					lblMake.Text=HttpUtility.HtmlEncode(dr["vcMakes"].ToString().Trim(','));
				if(dr["vcModels"]!=System.DBNull.Value)
					lblModel.Text=HttpUtility.HtmlEncode(dr["vcModels"].ToString().Trim(','));
				// Runs after the models assignment, so a null or blank value shows 'All Models'.
				if(dr["vcModels"]==System.DBNull.Value||dr["vcModels"].ToString().Trim().Length<1)
					lblModel.Text="All Models";
				if(dr["vcNoMember"]!=System.DBNull.Value)
					lblNoMembers.Text=HttpUtility.HtmlEncode(dr["vcNoMember"].ToString());
				if(dr["vcRestriction"]!=System.DBNull.Value)
					lblRestrictions.Text=HttpUtility.HtmlEncode(dr["vcRestriction"].ToString());
				if(dr["intNewsLetter"]!=System.DBNull.Value)
				{
					// Codes 1 to 5 map to a label; any other number leaves the label unchanged.
					if(Convert.ToInt32(dr["intNewsLetter"].ToString())==1)
						lblNewsletter.Text="No";
					if(Convert.ToInt32(dr["intNewsLetter"].ToString())==2)
						lblNewsletter.Text="Yes - Monthly";
					if(Convert.ToInt32(dr["intNewsLetter"].ToString())==3)
						lblNewsletter.Text="Yes - Quarterly";
					if(Convert.ToInt32(dr["intNewsLetter"].ToString())==4)
						lblNewsletter.Text="Yes - Semi Annual";
					if(Convert.ToInt32(dr["intNewsLetter"].ToString())==5)
						lblNewsletter.Text="Yes - Annual";
				}
				if(dr["vcDues"]!=System.DBNull.Value)
					lblDues.Text=HttpUtility.HtmlEncode(dr["vcDues"].ToString()) + " $";
				if(dr["vcAbout"]!=System.DBNull.Value)
					lblAbout.Text=HttpUtility.HtmlEncode(dr["vcAbout"].ToString());
				if(dr["vcImage"]!=System.DBNull.Value)
					strImage=dr["vcImage"].ToString();
				if(dr["vcFirstName"]!=System.DBNull.Value)
					lblCFirstName.Text=HttpUtility.HtmlEncode(dr["vcFirstName"].ToString());
				if(dr["vcLastName"]!=System.DBNull.Value)
					lblCLastName.Text=HttpUtility.HtmlEncode(dr["vcLastName"].ToString());
				if(dr["vcEmail"]!=System.DBNull.Value)
					lblCEmail.Text=HttpUtility.HtmlEncode(dr["vcEmail"].ToString());
				if(dr["vcStreet1"]!=System.DBNull.Value)
					lblCAddress1.Text=HttpUtility.HtmlEncode(dr["vcStreet1"].ToString());
				if(dr["vcStreet2"]!=System.DBNull.Value)
					lblCAddress2.Text=HttpUtility.HtmlEncode(dr["vcStreet2"].ToString());
				if(dr["vcCity"]!=System.DBNull.Value)
					lblCity.Text=HttpUtility.HtmlEncode(dr["vcCity"].ToString());
				if(dr["vcState"]!=System.DBNull.Value)
					lblState.Text=HttpUtility.HtmlEncode(dr["vcState"].ToString());
				if(dr["vcZip"]!=System.DBNull.Value)
					lblZip.Text=HttpUtility.HtmlEncode(dr["vcZip"].ToString());
				if(dr["vcPhone"]!=System.DBNull.Value)
					lblCPhone.Text=HttpUtility.HtmlEncode(dr["vcPhone"].ToString());
				if(dr["vcFax"]!=System.DBNull.Value)
					lblCFax.Text=HttpUtility.HtmlEncode(dr["vcFax"].ToString());
				if(dr["Cname"]!=System.DBNull.Value)
					lblCountry.Text=HttpUtility.HtmlEncode(dr["Cname"].ToString());
				if(dr["vcWebsite"]!=System.DBNull.Value)
				{
					hypWebsite.Text=HttpUtility.HtmlEncode(dr["vcWebsite"].ToString());
					// The display text is encoded, while the link target goes through WebsiteUrl
					// and is empty for rejected schemes.
					hypWebsite.NavigateUrl=WebsiteUrl(dr["vcWebsite"].ToString());
				}
				if(dr["vcReferralCode"]!=System.DBNull.Value)
					lblReferralCode.Text=HttpUtility.HtmlEncode(dr["vcReferralCode"].ToString());
			}
			dr.Close();
			lblYear.Text=strDate;
			// The thumbnail source is ClubPath, "/" and the trimmed image name. With no image,
			// only ClubPath and "/" are passed.
			imgAbout.ImageUrl="MakeThumbNail.aspx?h=366&w=275&prof="+(ConfigurationSettings.AppSettings["ClubPath"])+"/"+strImage.ToString().Trim()+"&img="+strImage.ToString().Trim();
		}
		else
		{
			lblMsg.Text=objClub.VcErrorMsg;
		}
		objClub.dbclose();
		objClub=null;
	}
	/// <summary>
	/// Binds all members of the club to the grid, ordered by SortExpression or by intMemberId when
	/// it is empty, with the direction from hdnSortOrder appended.
	/// </summary>
	public void GetClubMembers(string SortExpression)
	{
		// Made visible first so a grid hidden by an earlier empty result can show again.
		dgFriends.Visible=true;
		clsClubCategory objClub=new clsClubCategory();
		DataSet ds=new DataSet();
		ds=objClub.GetALLMembersForClub(Convert.ToInt32(Request.QueryString["clid"]));
		dv=ds.Tables[0].DefaultView;

		// This value is replaced below in both branches.
		dv.Sort=SortExpression;
		hdnSort.Value = SortExpression;
		if (SortExpression!="")
		{
			hdnSort.Value = SortExpression;
			// For example, column vcCity after one sort click gives 'vcCity ASC'.
			dv.Sort=hdnSort.Value + " " + hdnSortOrder.Value;
		}
		else
			dv.Sort="intMemberId "  + hdnSortOrder.Value;

		dgFriends.DataSource=dv;
		dgFriends.DataBind();
		// Items counts only the rows on the current page. When it is zero, the no-members message
		// is shown through trMsg and the grid is hidden.
		if(dgFriends.Items.Count==0)
		{
			lblMsg.Text=" If you’re one of our members, support our club by associating your Heritage Motoring Circle Membership Profile to us!";
			lblMsgDg.Text=" If you’re one of our members, support our club by associating your Heritage Motoring Circle Membership Profile to us!";
			RegisterStartupScript("key12", "<script language='javascript'>document.getElementById('trMsg').style.display='block';</script>");
			dgFriends.Visible=false;
		}
		objClub.dbclose();
		objClub=null;
	}
	private void hlnkContactUs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// Anonymous users get Session Type set to CCL and are sent to the members page with a
		// return URL to the contact page.
		if(!User.Identity.IsAuthenticated)
		{
			Session["Type"]="CCL";
			Response.Redirect("members.aspx?returnurl=contact_club.aspx?clid="+Request.QueryString["clid"]);
		}
		else
			Response.Redirect("contact_club.aspx?clid="+Request.QueryString["clid"]);
	}
	public void SortMembers_Click(object sender, System.EventArgs e)
	{
		// The toggle runs before the rebind, and all three sort links share one direction. A first
		// click on any link gives ASC, and a following click on another link gives DESC.
		fnSortOrder();
		GetClubMembers("vcClub");
	}
	public void SortUser_Click(object sender, System.EventArgs e)
	{
		fnSortOrder();
		GetClubMembers("vcUsername");
	}
	public void SortLocation_Click(object sender, System.EventArgs e)
	{
		fnSortOrder();
		GetClubMembers("vcCity");
	}
	#endregion
}
}
