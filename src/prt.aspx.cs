/*
 * Serves a parts search form whose list boxes cascade: choosing categories reloads part types, and
 * choosing makes reloads models, each through an id fragment handed to a data class. On a first
 * request Page_Load fills the years, makes and categories. When a saved-search id is in the query
 * string, it reads that search's stored colon-delimited string into strDBSearch, and CallSelect
 * re-selects the form from it. On submit the selections become SQL filter and order-by text in
 * Session["Search"], plus the same colon-delimited string in Session["SearchDetails"], and the
 * browser is redirected to the results page. fnSetData resets the heading texts on every request.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;


namespace Classic
{
	/// <summary>
	/// Summary description for parts.
	/// </summary>
	public class parts : System.Web.UI.Page
	{
		/// <summary>
		/// Colon-delimited saved search read in Page_Load. Its field positions are the ones
		/// ibtnSubmit_Click writes into Session["SearchDetails"], and CallSelect reads them back by
		/// position.
		/// </summary>
		protected string strDBSearch = "";
		/// <summary>
		/// Message, title and heading text, set by fnSetData on every request.
		/// </summary>
		public string strTextData = "", strHead = "", strTitle = "";
		protected System.Web.UI.WebControls.RadioButtonList rblSortBy;
		protected System.Web.UI.WebControls.DropDownList ddlFYear;
		protected System.Web.UI.WebControls.DropDownList ddlTYear;
		protected System.Web.UI.WebControls.ListBox  lstPartType;
		protected System.Web.UI.WebControls.ListBox  lstCategory;
		protected System.Web.UI.WebControls.ListBox  lstMake;
		protected System.Web.UI.WebControls.ListBox  lstModel;
		protected System.Web.UI.WebControls.TextBox txtKeyword;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected Classic.rightbannerad Rightbannerad1;

		#region MethodBindCategories
		/// <summary>
		/// Fills categories of type 2 from clsCategory and puts an "All Categories" row first with
		/// value "Select...", the marker every selection loop skips. Leaving index 0 selected keeps
		/// the part-type list empty until a real category is picked.
		/// </summary>
		private void BindCategories()
		{
			clsCategory objCat = new clsCategory();
			objCat.IntType = 2;
			lstCategory.DataSource = objCat.PresentCategories();
			lstCategory.DataValueField = "intCategoryID";
			lstCategory.DataTextField = "vcCategory";
			lstCategory.DataBind();
			lstCategory.Items.Insert(0,new ListItem("All Categories", "Select..."));
			objCat.dbclose();
			objCat = null;
			lstCategory.SelectedIndex = 0;
		}
		#endregion	

	#region MethodBindMakes
	/// <summary>
	/// Binds all makes and removes any bound row whose text is "All Makes", so the placeholder
	/// inserted at index 0 appears only once. The model list is not bound here and only gets its
	/// placeholder, because BindModels loads models after makes are chosen.
	/// </summary>
	private void BindMakes()
		{
			clsMake objMake = new clsMake();
			lstMake.DataSource = objMake.MakeSelectAll();
			lstMake.DataValueField = "intMake";
			lstMake.DataTextField = "vcMake";
			lstMake.DataBind();
			ListItem li = lstMake.Items.FindByText("All Makes");
			lstMake.Items.Remove(li);
			lstMake.Items.Insert(0,new ListItem("All Makes", "Select..."));
			objMake.dbclose();
			objMake = null;
			lstMake.SelectedIndex = 0;
		
			//LIst Model
			lstModel.Items.Insert(0,new ListItem("All Models", "Select..."));
			lstModel.SelectedIndex = 0;

		}
		#endregion	

		#region MethodBindModels
		/// <summary>
		/// makeids is a SQL fragment built by BuildMakeids, such as "and intMake in (3,7)", and is
		/// passed as-is to clsModel. The list is cleared first so repeated make changes don't pile
		/// up models, and the placeholder goes back at index 0 after binding.
		/// </summary>
		private void BindModels(String makeids)
		{
			lstModel.Items.Clear();
			clsModel objModel = new clsModel();
			objModel.VcMake = makeids;
			lstModel.DataSource = objModel.MakeModelsGet();
			lstModel.DataValueField = "intModel";
			lstModel.DataTextField = "vcModel";
			lstModel.DataBind();
			objModel.dbclose();
			objModel = null;
			lstModel.Items.Insert(0,new ListItem("All Models", "Select..."));
			lstModel.SelectedIndex = 0;

		}
		#endregion	
		#region MethodBindPartTypes
		/// <summary>
		/// Part types load only when the lowest selected category index is above 0. If "All
		/// Categories" is among the selections, SelectedIndex is 0, so the list keeps just the row
		/// whose text and value are both "Select...".
		/// </summary>
		private void BindPartTypes(String categoryids)
		{
			lstPartType.Items.Clear();

			if(lstCategory.SelectedIndex > 0) 
			{
				clsCategory objCategory = new clsCategory();
				objCategory.VcCategory = categoryids;
				lstPartType.DataSource = objCategory.CategoryPartTypesGet();
				lstPartType.DataValueField = "intPartTypeID";
				lstPartType.DataTextField = "vcPartType";
				lstPartType.DataBind();
				objCategory.dbclose();
				objCategory = null;
			}
			lstPartType.Items.Insert(0,"Select...");
			lstPartType.SelectedIndex = 0;

		}
		#endregion	

		#region MethodBindYears
		private void BindYears()
		{
			// i ends one past the number of years added. Example: a StartYear setting four below
			// today's year adds five years, i ends at 6, and index 4, the current year, is
			// selected in the To list while the From list stays at the first year.
			int i=1;
			for(int StartYear = Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["StartYear"].ToString()); StartYear <= System.DateTime.Today.Year; StartYear++)
			{
				ddlFYear.Items.Add(StartYear.ToString());
				ddlTYear.Items.Add(StartYear.ToString());
				i++;
			}
			ddlTYear.SelectedIndex=i-2;
		}
		#endregion
		#region MethodBuildCategoryids
		/// <summary>
		/// Builds an integer id fragment from the selected category values, skipping the
		/// placeholder. Example: values 5 and 9 give "and intCategoryId in (5,9," and the trims
		/// give "and intCategoryId in (5,9)". With no real category selected, BindPartTypes' index
		/// check stops it from querying.
		/// </summary>
		private void BuildCategoryids()
		{
			String catid = "and intCategoryId in (";
			
			foreach (ListItem li in lstCategory.Items) 
			{
				if(li.Selected)
				{
					if(li.Value!="Select...")
						catid = catid + Convert.ToInt32(li.Value) + ",";
					
				}
		
			}
			catid = catid.Trim().Trim(',') + ")";
			BindPartTypes(catid);
		}
		#endregion
		#region MethodBuildMakeids
		/// <summary>
		/// Same pattern as BuildCategoryids over the make values. The result always goes to
		/// BindModels, which has no selection check of its own.
		/// </summary>
		private void BuildMakeids()
		{
			String makeid  = "and intMake in (";           
			
			foreach (ListItem li in lstMake.Items) 
			{

				if(li.Selected)
				{
					if(li.Value!="Select...")
						makeid = makeid + Convert.ToInt32(li.Value) + ",";
					
				}
			}
			makeid = makeid.Trim().Trim(',') + ")"; 	
			BindModels(makeid);
		}
			#endregion

		#region MethodCallSelect
		/// <summary>
		/// Restores the form from strDBSearch by field position: 0 categories, 1 "from,to" years, 2
		/// makes, 3 models, 5 part types, 6 keyword, 7 sort. Field 4 is the ":,:" filler that
		/// ibtnSubmit_Click writes, and it is not read. Names are matched by text after stripping
		/// single quotes, since they were stored quoted. Order matters: categories and makes are
		/// restored and their Build methods run before part types and models exist to be selected.
		/// </summary>
		private void CallSelect()
		{
			String[] strValue = strDBSearch.Split(':');
			// Any exception, such as a name no longer in a list or too few fields, is swallowed,
			// and the remaining fields stay as bound. With no saved search loaded the split yields
			// one empty field, so categories pass unchanged and it stops at the year step.
			try
			{
				string[] strCatIDArrays = strValue[0].ToString().Split(',');
				for(int i = 0; i <= strCatIDArrays.Length - 1; i++)
				{
					if(strCatIDArrays[i].ToString().Length > 0) lstCategory.Items.FindByText(strCatIDArrays[i].ToString().Replace("'","")).Selected=true;
				}
				// The part types below are selected in lstPartType, which only the chosen categories fill
				// ("All Categories" is dropped when a category is chosen, as BindPartTypes wants).
				lstCategory.Items[0].Selected = lstCategory.GetSelectedIndices().Length == 1;
				BuildCategoryids();

				string[] strYearArrays = strValue[1].ToString().Split(',');
				ddlFYear.SelectedIndex = ddlFYear.Items.IndexOf(ddlFYear.Items.FindByValue(strYearArrays[0].ToString()));
				ddlTYear.SelectedIndex = ddlTYear.Items.IndexOf(ddlTYear.Items.FindByValue(strYearArrays[1].ToString()));

				string[] strMakeArrays = strValue[2].ToString().Split(',');
				for(int i = 0; i <= strMakeArrays.Length - 1; i++)
				{
					if(strMakeArrays[i].ToString().Length > 0) lstMake.Items.FindByText(strMakeArrays[i].ToString().Replace("'","")).Selected=true;
				}
				BuildMakeids();

				string[] strModelArrays = strValue[3].ToString().Split(',');
				for(int i = 0; i <= strModelArrays.Length - 1; i++)
				{
					if(strModelArrays[i].ToString().Length > 0) lstModel.Items.FindByText(strModelArrays[i].ToString().Replace("'","")).Selected=true;
				}

				string[] strPartArrays = strValue[5].ToString().Split(',');
				for(int i = 0; i <= strPartArrays.Length - 1; i++)
				{
					if(strPartArrays[i].ToString().Length > 0) lstPartType.Items.FindByText(strPartArrays[i].ToString().Replace("'","")).Selected=true;
				}

				txtKeyword.Text = strValue[6].ToString();

				if(strValue[7].ToString().Length > 0)
				{
					// An item is selected when its text occurs in the stored sort string at a
					// position after the first character; a match at position 0 is not counted.
					foreach(ListItem li in rblSortBy.Items)
						if(strValue[7].ToString().IndexOf(li.Text,0) > 0 ) li.Selected = true;
				}
			}
			catch (Exception)
			{
				//catch error
			}
		}
		#endregion

		#region MethodSetData
		/// <summary>
		/// Any type other than "U" gives the new-search wording. Page_Load passes "U" whenever a
		/// sid query value is present, postbacks included.
		/// </summary>
		private void fnSetData(String type)
		{
			if (type == "U")
			{
				String strMsg = "Below you will see your <b>SAVED PARTS SEARCH</b> as you originally entered it.  If you want to modify this saved search, ";
				strMsg += "all you have to do is change any of the fields below and then click search. The following page will display the search results fitting the parameters you put in below.<br><br>On the next results page you can click on the red <font color='red'><b>UPDATE</b></font> button to save your search with any modifications you just made.<br><br>If you want new listings emailed to you that match this saved search, click on the Email Alerts On box in your Saved Searches tab of your Member Console.  The box is located on the same line of this Saved Search.<br><br><div class='textblack12b' align='center'>Still not able to find what your looking for?<br><br>Place a Classified Ad for any Wanted Classic Car For Sale, Muscle Car For Sale, or Hot Rod For Sale in our Community <A HREF='post_ad.aspx' class='linkbluebu'><span style='FONT-SIZE:12px'>here.</span></A></div>";
				strTextData = strMsg;
				strTitle = "Editing Your Saved Parts Search";
				strHead = "EDITING YOUR SAVED PARTS SEARCH";
			}
			else
			{
				String strMsg = "Looking for that hard to find part is just a few clicks away!";
				strMsg += "Use the search form below to locate that hard to find Classic Car Part, Muscle Car Part, or Hot Rod Part!<br><br>If you don't find the parts you’re looking for, just save the search on the next page. This way you can get emailed new parts listings that match exactly what you’re looking for the day they are listed. (Free Membership needed to save searches)<br><br><div class='textblack12b' align='center'>Still not able to find what your looking for?<br><br>Place a Classified Ad for any Wanted Classic Car Part, Muscle Car Part, or Hot Rod Part in our Community <A HREF='post_ad.aspx' class='linkbluebu'><span style='FONT-SIZE:12px'>here.</span></A></div>";
				strTextData = strMsg;
				strTitle = "Classic Car Parts, Muscle Cars Parts, Hot Rod Parts";
				strHead = "PARTS";
			}
		}
		#endregion
		/// <summary>
		/// Requires a sort option to be selected, as SelectedItem is read directly here and below.
		/// Each list's selected texts, except the placeholder, become a quoted list with inner
		/// single quotes doubled; for example Brakes and Driver's Side give "'Brakes','Driver''s
		/// Side'".
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["hdnSort1"] = rblSortBy.SelectedItem.Value;

			String catid = "";
			foreach (ListItem li in lstCategory.Items) 
			{

				if(li.Selected)
				{
					if(li.Value!="Select...")
						catid = catid + "'" + li.Text.Replace("'", "''")  + "',";
					
				}
		
			}
			catid = catid.Trim().Trim(',');

			String parttype  = "";           
			foreach (ListItem li in lstPartType.Items) 
			{

				if(li.Selected)
				{
					if(li.Value!="Select...")
						parttype = parttype + "'"+ li.Text.Replace("'", "''")  + "',";
					
				}
			}
			parttype = parttype.Trim().Trim(',');

			String makeid  = "";           
			
			foreach (ListItem li in lstMake.Items) 
			{

				if(li.Selected)
				{
					if(li.Value!="Select...")
						makeid = makeid + "'" + li.Text.Replace("'", "''")  + "',";
					
				}
			}
			makeid = makeid.Trim().Trim(',');

			String modelid  = "";           
			
			foreach (ListItem li in lstModel.Items) 
			{

				if(li.Selected)
				{
					if(li.Value!="Select...")
						modelid  = modelid  + "'" + li.Text.Replace("'", "''")  + "',";
					
				}
			}
			modelid  = modelid .Trim().Trim(',');

			// Each clause begins with " and ", so the text only forms valid SQL after an existing
			// condition, using the table aliases a, b, c and e. The year bounds are always added,
			// with vcYear cast to int.
			Session["Search"] = "";	
			String strWhere;
			strWhere = "";
			
			if(catid.Length > 0)  strWhere = strWhere + " and e.vcCategory in (" + catid + ")";
			if(parttype.Length > 0)  strWhere = strWhere + " and a.vcPartName in (" + parttype + ")";
			strWhere = strWhere + " and cast(a.vcYear as int)>=" + Convert.ToInt32(ddlFYear.SelectedItem.Value.ToString());
			strWhere = strWhere + " and cast(a.vcYear as int)<=" + Convert.ToInt32(ddlTYear.SelectedItem.Value.ToString());
			if(makeid.Length > 0) strWhere = strWhere + " and b.vcMake in (" + makeid + ")";
			if(modelid.Length > 0) strWhere = strWhere + " and c.vcModel in (" + modelid + ")";

			// The trimmed keyword, quotes doubled, is matched with LIKE against many listing
			// columns inside one parenthesised OR group, so it narrows results as a single
			// condition.
			if(txtKeyword.Text.Trim().Length > 0)
			{
				strWhere = strWhere + " and ( a.vcDescription like ('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') or ";
				strWhere = strWhere + "A.vcTitle like ('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') or ";
				strWhere = strWhere + "A.vcMake like('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') or ";
				strWhere = strWhere + "A.vcMake like('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') or ";
				strWhere = strWhere + "B.vcMake like('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') or ";
				strWhere = strWhere + "A.vcModel like('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') or ";
				strWhere = strWhere + "C.vcModel like('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') or ";
				strWhere = strWhere + "cast(A.mPrice as varchar) like('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') or ";
				strWhere = strWhere + "A.vcYear like('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') or ";
				strWhere = strWhere + "A.vcState like('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') ";
				strWhere = strWhere + " or e.vcCategory like('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') ";
				strWhere = strWhere + " or A.vcCity like('%" + txtKeyword.Text.Trim().Replace("'","''") + "%')";
				strWhere = strWhere + " or A.vcEngine like ('%" + txtKeyword.Text.Trim().Replace("'","''") + "%')";
				strWhere = strWhere + " or A.vcTransmission like ('%" + txtKeyword.Text.Trim().Replace("'","''") + "%') ";
				strWhere = strWhere + " or A.vcInteriorColor like ('%" + txtKeyword.Text.Trim().Replace("'","''") + "%')";
				strWhere = strWhere + " or A.vcExteriorColor like ('%" + txtKeyword.Text.Trim().Replace("'","''") + "%')";
				strWhere = strWhere + " or A.vcMileage like ('%" + txtKeyword.Text.Trim().Replace("'","''") + "%')";
				strWhere = strWhere + " or  A.vcPartName like ('%" + txtKeyword.Text.Trim().Replace("'","''") + "%')";
				strWhere = strWhere + " )";
			}
			// Listings are limited to ad types 2 and 4. The sort option's value is appended as the
			// ORDER BY text, so it must be a valid column expression.
			strWhere = strWhere + " and a.intAdType in (2, 4)";
			
			strWhere = strWhere + " order by " + rblSortBy.SelectedItem.Value;

 			Session["Search"] = strWhere;

			// Same field order that CallSelect reads back. No field may contain a colon, or later
			// fields are read at the wrong positions.
			Session["SearchDetails"] = catid + ":" + ddlFYear.SelectedItem.Value + "," + ddlTYear.SelectedItem.Value + ":" + makeid + ":" + modelid + ":,:" + parttype + ":" + txtKeyword.Text.Trim() + ":" + rblSortBy.SelectedItem.Value;

			Response.Redirect("parts_search_results.aspx");

		}
		/// <summary>
		/// Wires the list, button and Load handlers; without it none of the page's methods run.
		/// </summary>
		private void InitializeComponent()
		{    
			this.lstMake.SelectedIndexChanged += new System.EventHandler(this.lstMake_SelectedIndexChanged);
			this.lstCategory.SelectedIndexChanged += new System.EventHandler(this.lstCategory_SelectedIndexChanged);
			this.rblSortBy.SelectedIndexChanged += new System.EventHandler(this.rblSortBy_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}


		#region MethodPage_Load
		/// <summary>
		/// Rightbannerad1 gets its page name on every request. Lists are bound only on the first
		/// request, so postbacks keep their posted selections and cascaded contents.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			Rightbannerad1.VcPage = "parts.aspx";

			if(!IsPostBack)
			{
				Session["sid"] = null; // made no search is active
				BindYears();
				BindMakes();
				BindCategories();
				// Session["asid"] is cleared first so an earlier opened search's id doesn't remain
				// when this one isn't matched.
				if(Request.QueryString["sid"] != null)
				{
					Session["asid"] = null;
					clsAdTitle objAd = new clsAdTitle();
					objAd.IntSavedSearch = Convert.ToInt32(Request.QueryString["sid"].ToString());
					SqlDataReader sqldr = objAd.GetSavedSearchDeatils();
					// only the member's own saved search is opened, and only it can be updated (asid)
					while (sqldr.Read() && Request.Cookies["mid"]!=null && sqldr["intMemberId"].ToString()==Request.Cookies["mid"].Value)
					{
						Session["asid"] = Request.QueryString["sid"].ToString();
						// The null check is on vcCriteria, while the restored text comes from
						// vcSearch.
						if(sqldr["vcCriteria"] != System.DBNull.Value) strDBSearch = sqldr["vcSearch"].ToString();
					}
					
					sqldr.Close();
					objAd.dbclose();
					objAd = null;
					
					// Runs even when no row matched and strDBSearch is still empty; CallSelect
					// then stops at the year field.
					CallSelect();
				}
			}

			if(Request.QueryString["sid"] != null)
				fnSetData("U");
			else
				fnSetData("A");
		}
		#endregion
		#region MethodLstCatSelectIndxChanged
		/// <summary>
		/// Recomputes the part-type list from the current category selection, discarding any part
		/// types chosen before.
		/// </summary>
		private void lstCategory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BuildCategoryids();
		}
		#endregion	
		#region MethodLstMakeSelectIndxChanged
		/// <summary>
		/// Recomputes the model list from the current make selection, discarding any models chosen
		/// before.
		/// </summary>
		private void lstMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BuildMakeids();
		}
		#endregion	

		/// <summary>
		/// Has no body; the submit handler reads the sort choice directly.
		/// </summary>
		private void rblSortBy_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		
	}
}
