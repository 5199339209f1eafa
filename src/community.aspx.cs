/*
 * Community search page with a member-photo slider and a friends list. The first request fills the
 * make, model, year, category, country, state and club lists and sets the sort direction in
 * ViewState to empty. When a non-blank mid cookie exists, it also binds the friends grid. Every
 * request then rebuilds the slider's JavaScript array into lblDispImages and registers a startup
 * script that calls fillup(). The search button copies the criteria into session keys and
 * redirects to members_search_result.aspx?type=inte; the sort buttons flip the stored direction
 * before rebinding the friends grid by a chosen column.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	public class community : System.Web.UI.Page
	{
				
		#region Web Control Declaration

		protected System.Web.UI.WebControls.DropDownList drpMake;
		protected System.Web.UI.WebControls.DropDownList drpModel;
		protected System.Web.UI.WebControls.DropDownList drpYears1;
		protected System.Web.UI.WebControls.DropDownList drpYears2;
		protected System.Web.UI.WebControls.DropDownList drpCategories;
		protected System.Web.UI.WebControls.DropDownList drpClubs;
		protected System.Web.UI.WebControls.DropDownList drpCountry;
		protected System.Web.UI.WebControls.DropDownList drpStates;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.DropDownList DropDownList2;
		protected System.Web.UI.WebControls.DropDownList DropDownList3;
		protected System.Web.UI.WebControls.DropDownList DropDownList4;
		protected System.Web.UI.WebControls.DropDownList DropDownList5;
		protected System.Web.UI.WebControls.DropDownList DropDownList6;
		protected System.Web.UI.WebControls.DropDownList DropDownList7;
		protected System.Web.UI.WebControls.DropDownList DropDownList8;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtKeySearch;
		protected System.Web.UI.WebControls.TextBox txtMemberName;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Label lblMsg;		
		protected System.Web.UI.WebControls.Label lblDispImages;
		protected System.Web.UI.WebControls.DataGrid dgFriends;
		protected System.Web.UI.WebControls.Repeater repMembers;
		protected System.Web.UI.WebControls.Panel pnlMyFriends;
	    protected System.Web.UI.WebControls.LinkButton lbtnMemberShip;
		protected System.Web.UI.WebControls.LinkButton lbtnUserName;
		protected System.Web.UI.WebControls.LinkButton lbtnLocation;
		protected System.Web.UI.HtmlControls.HtmlGenericControl conveyor;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hid_Image_Scroll;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hid_Total_Images;

		#endregion

		/// <summary>
		/// View over the friends table from the latest GetFriendsList call; its Sort string decides
		/// the order the grid binds in.
		/// </summary>
		private DataView dv;
		
		#region Click Events


		/// <summary>
		/// On Search Button Click Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Single quotes are doubled before the name is stored; an empty box clears the key so
			// an earlier search value does not carry over.
			if(txtMemberName.Text!="")
				Session["UserName"] = txtMemberName.Text.ToString().Replace("'","''");
			else
				Session["UserName"] = null;

			if(drpMake.SelectedIndex > 0)
				Session["Make"] = drpMake.SelectedItem.Value.ToString();
			else
				Session["Make"] = null;

			// A model is kept only while a make is also chosen; index 0 in both lists is the
			// placeholder.
			if( (drpMake.SelectedIndex > 0) && (drpModel.SelectedIndex > 0))
				Session["Model"]= drpModel.SelectedItem.Value.ToString();
			else
				Session["Model"]= null;

			// Both years are always stored; left untouched they are 1900 and the current year, the
			// first entries PopulateYears adds to each list.
			Session["Year1"]= drpYears1.SelectedItem.Value.ToString();
			Session["Year2"]= drpYears2.SelectedItem.Value.ToString();

			if(drpCategories.SelectedIndex > 0)
				Session["Category"]= drpCategories.SelectedItem.Value.ToString();
			else
				Session["Category"]= null;

			if(drpCountry.SelectedIndex != 0)
				Session["Country"]= drpCountry.SelectedItem.Value.ToString();
			else
				Session["Country"]= null;	

			// Three cases: a visible state list with a real choice stores the state name, not its
			// ID; otherwise a visible text box supplies its text, even if empty; otherwise the key
			// is cleared.
			if(drpStates.Visible && drpStates.SelectedIndex != 0)
				Session["State"]= drpStates.SelectedItem.Text.ToString();
			else if(txtState.Visible)
				Session["State"]= txtState.Text.ToString();
			else
				Session["State"]= null;

			if(txtKeySearch.Text!="")
				Session["KeyWord"] = txtKeySearch.Text.ToString().Replace("'","''");
			else
				Session["KeyWord"] = null;	

			if (drpClubs.SelectedIndex>0)
				Session["CarClub"] = drpClubs.SelectedItem.Value.ToString();
			else
				Session["CarClub"] = null;


			// Redirect ends this request, so nothing after it runs; the criteria travel only in
			// session, not in the query string.
			Response.Redirect("members_search_result.aspx?type=inte");
		}

		/// <summary>
		/// On Member Name Button Click Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>		
		public void SortUser_Click(object sender, System.EventArgs e)
		{
			lblMsg.Text = "";
			// getSortOrder must run first, because GetFriendsList reads ViewState SortOrder when
			// it builds the sort. Each click flips the direction whatever the column, so after
			// vcUsername ASC a click on location gives vcState DESC.
			getSortOrder();
			GetFriendsList("vcUsername");
		}

		/// <summary>
		/// On Member Type Button Click Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void SortMembers_Click(object sender, System.EventArgs e)
		{
			lblMsg.Text = "";
			getSortOrder();
			GetFriendsList("cUserType");
		}

		/// <summary>
		/// On Location Button Click Event
		/// </summary>
		/// <param name="sender"></param>
		
		/// <param name="e"></param>
		public void SortLocation_Click(object sender, System.EventArgs e)
		{
			lblMsg.Text = "";
			getSortOrder();
			GetFriendsList("vcState");
		}
		
		private void dgFriends_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{   
			// Out-of-range indexes are ignored; the column stored in hdnSort keeps the current
			// sort across pages, and the direction is read unchanged from ViewState.
			if(e.NewPageIndex >= 0 && e.NewPageIndex <= dgFriends.PageCount)
			{
				dgFriends.CurrentPageIndex = e.NewPageIndex;
				GetFriendsList(hdnSort.Value);
			}
		}
		#endregion

		private void drpCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is the Select Country placeholder and only sets a message. USA and Canada,
			// matched by display text, switch to the state list and reload it for that country;
			// any other country switches to the free-text state box.
			if(drpCountry.SelectedIndex == 0)
			{
				lblMsg.Text = "Select A Country";		
			}
			else if(drpCountry.SelectedItem.Text == "USA" || drpCountry.SelectedItem.Text == "Canada")
			{
				drpStates.Visible=true;
				txtState.Visible=false;
				GetStates();
			}
			else
			{
				drpStates.Visible=false;
				txtState.Visible=true;
			}
		}

		#region Model Drop down on Index Changed
		private void drpMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The placeholder resets the model list to a single All Models item. Any other make's
			// value is its intMake ID, which is parsed and used to load models; if none come back,
			// the earlier model items stay and the error text is shown.
			if(drpMake.SelectedIndex == 0)
			{
				drpModel.Items.Clear();
				drpModel.Items.Insert(0,new ListItem("All Models", ""));
			}
			else
			{
				clsModel objclsModel = new clsModel();			
				objclsModel.IntMake = int.Parse(drpMake.SelectedItem.Value.ToString());
				SqlDataReader myReader = objclsModel.ModelGet();


				if(myReader.HasRows)
				{
					drpModel.DataSource = myReader;
					drpModel.DataTextField = "vcModel";
					drpModel.DataValueField = "intModel";
					drpModel.DataBind();
					drpModel.Items.Insert(0,new ListItem("All Models", ""));

				}
				else
					lblMsg.Text  = objclsModel.VcErrorMsg;
		
				objclsModel.dbclose();
				objclsModel  =null;
			}

		}
		#endregion

		#region Manage Sort Order

		public void getSortOrder()
		{
			// Cycles the stored direction: empty becomes ASC, ASC becomes DESC, anything else
			// becomes ASC. Example: from the empty value set on first load, three clicks give ASC,
			// DESC, ASC. ViewState SortOrder must already exist, as Page_Load ensures on the first
			// request.
			if(ViewState["SortOrder"].ToString() == "")
				ViewState["SortOrder"] = "ASC";
			else if(ViewState["SortOrder"].ToString() =="ASC")
				ViewState["SortOrder"] = "DESC";
			else
				ViewState["SortOrder"] = "ASC";
		}

		#endregion
		
		#region Get Club Categories
		public void GetClubCategories()
		{
			clsClubCategory objclsClubCategory = new clsClubCategory();
			// The Select A Club item inserted at index 0 is why the search treats only an index
			// above 0 as a chosen club.
			objclsClubCategory.IntCategoryID = 1;
			SqlDataReader myReader = objclsClubCategory.PresentClubCategorySelectAllByIntCategoryID();
			
			if(myReader.HasRows)
			{
				drpClubs.DataSource			= myReader;
				drpClubs.DataTextField		= "vcClub";
				drpClubs.DataValueField		= "intClub";
				drpClubs.DataBind();
				drpClubs.Items.Insert(0,"Select A Club");
				drpClubs.SelectedIndex		=0;	
			}
			else
				lblMsg.Text  = objclsClubCategory.VcErrorMsg;
		
			objclsClubCategory.dbclose();
			objclsClubCategory  =null;

		}
		#endregion 

		#region Get Years
		public void PopulateYears()
		{
			// Both ranges run from 1900 to the current year inclusive, ascending in drpYears1 and
			// descending in drpYears2, so each list's default is one end of the full span; item
			// text and value are both the year.
			for(int i=1900;i<=DateTime.Now.Year;i++)
				drpYears1.Items.Add(i.ToString());
			for(int i = DateTime.Now.Year; i >= 1900; i--)
				drpYears2.Items.Add(i.ToString());
		}
		#endregion
		
		#region Get States

		public void GetStates()
		{
			clsGeneral objclsGeneral = new clsGeneral();
			// Uses the country currently selected, so on first load it must follow GetCountries,
			// which preselects one; bound values are intStateID, but the search stores the item
			// text.
			objclsGeneral.VcCountryname = drpCountry.SelectedItem.Value;
			drpStates.DataSource = objclsGeneral.StateGet();
			drpStates.DataTextField = "vcStateName";
			drpStates.DataValueField = "intStateID";
			drpStates.DataBind();
			drpStates.Items.Insert(0,new ListItem("Select State", ""));
			
			objclsGeneral.dbclose();
			objclsGeneral = null;

		}
		#endregion 

		#region Get Countries
		public void GetCountries()
		{
			clsGeneral objGeneral = new clsGeneral();
			this.drpCountry.DataSource = objGeneral.CountrySelectAll();
			this.drpCountry.DataValueField = "intCountry";
			this.drpCountry.DataTextField = "CName";
			this.drpCountry.DataBind();
			this.drpCountry.Items.Insert(0,new ListItem("Select Country", ""));
			// The index counts the Select Country placeholder inserted at position 0, so it picks
			// the 233rd bound country.
			this.drpCountry.SelectedIndex=233;
			objGeneral.dbclose();
			objGeneral = null;
		}
		#endregion 
		

		#region Get Makes
        public void GetMakes()
		{
			clsMake objclsMake = new clsMake();
			SqlDataReader myReader = objclsMake.MakeSelectAll();

			if(myReader.HasRows)
			{
				drpMake.DataSource = myReader;
				drpMake.DataTextField = "vcMake";
				drpMake.DataValueField = "intMake";
				drpMake.DataBind();
				// Any bound row whose text is All Makes is dropped and a single placeholder with
				// an empty value is put first, so index 0 is always the placeholder that
				// drpMake_SelectedIndexChanged and the search rely on; the model list gets its
				// matching placeholder here.
				System.Web.UI.WebControls.ListItem allMake = drpMake.Items.FindByText("All Makes");
				
				drpMake.Items.Remove(allMake);
				drpMake.Items.Insert(0,new ListItem("All Makes", ""));
                drpModel.Items.Insert(0, new ListItem("All Models", ""));	
			}
			else
				lblMsg.Text  = objclsMake.VcErrorMsg;
		
			objclsMake.dbclose();
			objclsMake = null;
		}
		#endregion
		

		#region Category drop down
		/// <summary>
		/// Populate Category Drop Down
		/// </summary>
		public void GetCategories()
		{
			clsCategory objclsCategory = new clsCategory();
			objclsCategory.IntType = 1;
			SqlDataReader myReader = objclsCategory.CategorySelectAll();

			if(myReader.HasRows)
			{
				drpCategories.DataSource = myReader;
				drpCategories.DataTextField = "vcCategory";
				drpCategories.DataValueField = "intCategoryID";
				drpCategories.DataBind();

				// The All Categories placeholder at index 0 is what the search treats as no
				// category chosen.
				drpCategories.Items.Insert(0,new ListItem("All Categories", ""));
			}
			else
				lblMsg.Text  = objclsCategory.VcErrorMsg;
		
			objclsCategory.dbclose();
			objclsCategory  =null;

		}

		#endregion

		#region PopulateCS
		// Populate the image array (String)
		public void CsToJsArray()
		{
			int intMembers;			
			clsCommunity objclsCommunity = new clsCommunity();
			DataSet dsImages = new DataSet();
			
			// Builds one script block: slider settings, then one leftrightslide entry per slot.
			// Each entry is a link to members_profile.aspx around a thumbnail served by
			// MakeThumbNail.aspx from the CommunityPath folder.
			string strJsArray = "";
			strJsArray += "<script language=JavaScript>\n" +
				"var leftrightslide=new Array();\n" +
				"var finalslide='';\n" +
				"var dvWidth=645;\n" +
				"var dvHeight=92;\n" +
				"var dvSilderGap = 5;\n";
			
			DataTable dt = objclsCommunity.GetFewCommunityMembersList().Tables[0].Copy();
			int count = dt.Rows.Count;		

			// With one to five members, the slots are padded by repeating rows through intMembers
			// % count: 1 to 3 members fill 6 slots, 4 fill 8 and 5 fill 10. Example with 4: slots
			// 0 to 7 show rows 0,1,2,3,0,1,2,3. Zero, or six and more, take the else branch with
			// one slot per row, and zero yields dvTotalImages = 0 with no entries.
			if((count != 0) && ( count < 6))
			{
				int intCommunity=0;
				
				switch(count)
				{			
					case 1:
						intCommunity = 6;
				  break;
					case 2:
						intCommunity = 6;
				  break;
					case 3:
						intCommunity = 6;
				  break;
					case 4:
						intCommunity = 8;
				  break;
					case 5:
						intCommunity = 10;
				  break;
				}

				strJsArray +="var dvTotalImages = "+intCommunity+";\n";
				for(intMembers=0;intMembers<intCommunity;intMembers++)          
				{
					string hover = "";
					// Single quotes in the image name are escaped with a backslash because each
					// entry is a single-quoted JavaScript string; the empty hover yields an empty
					// onmouseover.
					strJsArray+="leftrightslide["+intMembers+"] = '<a href=members_profile.aspx?prfid="+dt.Rows[intMembers%count]["intMemberId"]+
						"><img id=\"imgPhoto" + intMembers  + "\" src=\"MakeThumbNail.aspx?h=120&w=90&&prof="+ System.Configuration.ConfigurationSettings.AppSettings["CommunityPath"].ToString() + "/" + dt.Rows[intMembers%count]["vcImage"].ToString().Replace("'","\\'") +
						"&img="+dt.Rows[intMembers%count]["vcImage"].ToString().Replace("'","\\'") +"\" border=\"1\" Title=\"" + dt.Rows[intMembers%count]["vcImage"].ToString().Replace("'","\\'") + "\" " +
						"onmouseover=\"" +  hover +	"\";></a>'\n";
				}
			}
			else
			{
				strJsArray +="var dvTotalImages = "+dt.Rows.Count+";\n";
				for(intMembers=0;intMembers<dt.Rows.Count;intMembers++)          
				{
					string hover = "";
					strJsArray+="leftrightslide["+intMembers+"] = '<a href=members_profile.aspx?prfid="+dt.Rows[intMembers]["intMemberId"]+
						"><img id=\"imgPhoto" + intMembers  + "\" src=\"MakeThumbNail.aspx?h=120&w=90&&prof="+ System.Configuration.ConfigurationSettings.AppSettings["CommunityPath"].ToString() + "/" + dt.Rows[intMembers]["vcImage"].ToString().Replace("'","\\'") +
						"&img="+dt.Rows[intMembers]["vcImage"].ToString().Replace("'","\\'") +"\" border=\"1\" Title=\"" + dt.Rows[intMembers]["vcImage"].ToString().Replace("'","\\'") + "\" " +
						"onmouseover=\"" +  hover +	"\";></a>'\n";
				}
			}


			strJsArray += "</script>";
			// The Label renders the script text as markup, which is how the array reaches the
			// browser.
			lblDispImages.Text = strJsArray;


			objclsCommunity.dbclose();
			objclsCommunity = null;
		}
		#endregion
		public void GetFriendsList(string SortExpression)
		{
			int intMemberId = 0;

			// Friends are shown only with a non-blank mid cookie, parsed as the member ID; without
			// it the grid is hidden and an invitation message is shown.
			if(Request.Cookies["mid"] !=null && Request.Cookies["mid"].Value.Trim() != "" ) 
			{
				pnlMyFriends.Visible = true;	
				intMemberId = int.Parse(Request.Cookies["mid"].Value);				
				dgFriends.Visible = true;

				clsMember objclsMember = new clsMember();
				DataSet dsMemberList = new DataSet();

				objclsMember.IntMemberId = intMemberId;
				dsMemberList = objclsMember.GetMembersFriendsList();
				
				dv = dsMemberList.Tables[0].DefaultView;
				
				// hdnSort is written even when empty, so paging after the default bind keeps the
				// intMemberId ASC order; a named column is sorted in the direction held in
				// ViewState, for example vcState DESC.
				hdnSort.Value = SortExpression;
				if(SortExpression != "")
				{
					hdnSort.Value = SortExpression;
					dv.Sort = hdnSort.Value + " " + ViewState["SortOrder"].ToString();
				}
				else
					dv.Sort = "intMemberId ASC";	
				
			
				dgFriends.DataSource = dv;
				dgFriends.DataBind();

				if (dgFriends.Items.Count == 0)
				{   
					lblMsg.Text = "There are no Friends";
					dgFriends.Visible = false;
				}
				
				dsMemberList.Dispose(); 
				dsMemberList  = null;

				objclsMember.dbclose();
				objclsMember = null;
			}
			else
			{
				lblMsg.Text = "There are currently no Members associated. Feel free to introduce yourself!";
				dgFriends.Visible = false;
			}
		}
		public void GetFewFriendsList()
		{   
			repMembers.Visible = true;

			clsCommunity objclsCommunity = new clsCommunity();
			DataSet dsMemberList = new DataSet();

			dsMemberList = objclsCommunity.GetFewFriendsList();
			repMembers.DataSource = dsMemberList;
			repMembers.DataBind();
			
			if (repMembers.Items.Count == 0)
			{
				lblMsg.Text = "There are no Friends";
				repMembers.Visible =false;
			}

			dsMemberList.Dispose();
			dsMemberList  = null;

			objclsCommunity.dbclose();
			objclsCommunity = null;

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
        #endregion 
        
        #region Page Load
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpMake.SelectedIndexChanged += new System.EventHandler(this.drpMake_SelectedIndexChanged);
			this.drpCountry.SelectedIndexChanged += new System.EventHandler(this.drpCountry_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.dgFriends.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgFriends_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		/// <summary>
		/// Page Load Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// First request only; on postbacks the lists keep their items through view state.
				// GetCountries must come before GetStates, which reads the selected country, and
				// SortOrder is set before any sort button can read it.
				GetMakes();
				PopulateYears();
				GetCategories();
				GetCountries();
				GetStates();
				GetClubCategories();
				ViewState["SortOrder"] = "";
				
				if(Request.Cookies["mid"] !=null && Request.Cookies["mid"].Value.Trim() != "" ) 
				  GetFriendsList("");
			}
			// Runs on every request, postbacks too, so the slider array is rebuilt from a fresh
			// query each time.
			this.CsToJsArray();
			
			string toScript ="";
			toScript= "<Script language='javascript'>";
			toScript+="fillup();document.getElementById('conveyor').style.display='inline';</script>";
			// The startup script renders after the page markup; fillup() and the conveyor element
			// must already exist in the page for it to work.
			RegisterStartupScript("key2", toScript);
		}
		#endregion 
		
	}
}
