/*
 * Runs an advanced vehicle search page with category, year, make, model, price, state, keyword and
 * sort fields. On first load it fills the lists. When a sid query value is given and the saved
 * search belongs to the member in the mid cookie, it restores that search into the fields.
 * Changing makes rebinds the model list. Submitting builds a SQL filter fragment and a
 * colon-separated record of the choices, stores both in session and redirects to
 * search_results.aspx. CallSelect parses that same record back, so both ends depend on one field
 * order.
 */
namespace Classic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;


	/// <summary>
	///		Summary description for advanced_search.
	/// </summary>
	public class advanced_search : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddlFYear;
		protected System.Web.UI.WebControls.DropDownList ddlTYear;
		protected System.Web.UI.WebControls.ListBox lstCategory;
		protected System.Web.UI.WebControls.ListBox lstMake;
		protected System.Web.UI.WebControls.ListBox lstModel;
		protected System.Web.UI.WebControls.ListBox lstState;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		public string strTextData = "";
		public string strTitle = "";
		public string strHead = "";
		protected System.Web.UI.WebControls.ImageButton ibtnGetModels;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RadioButtonList rblSortBy;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected rightbannerad Rightbannerad1;
		protected System.Web.UI.WebControls.CompareValidator cmpHPrice;
		protected System.Web.UI.WebControls.CompareValidator cmpLPrice;
		protected System.Web.UI.WebControls.TextBox txtHPrice;
		protected System.Web.UI.WebControls.TextBox txtKeyword;
		protected System.Web.UI.WebControls.TextBox txtLPrice;
		/// <summary>
		/// Raw saved-search record, filled in Page_Load and read only by CallSelect within the same
		/// request.
		/// </summary>
		protected string strDBSearch = "";
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			Rightbannerad1.VcPage = "advanced_search.aspx";
			// Lists are bound and the saved search restored only on the first request, so a
			// postback keeps the user's own choices.
			if (!Page.IsPostBack) 
			{
				Session["sid"]=null;
				BindCategories();
				BindYears();              
				BindMakes();
				StateGet();
				if (Request.QueryString["sid"] !=  null)
				{
					// Cleared before the ownership check, so asid stays null unless a matching row
					// is read.
					Session["asid"]=null;
					clsAdTitle objAdTitle=new clsAdTitle();
					// The sid query value must be an integer string for this conversion.
					objAdTitle.IntSavedSearch =Convert.ToInt32(Request.QueryString["sid"].ToString());
					System.Data.SqlClient.SqlDataReader dr=objAdTitle.GetSavedSearchDeatils();
					// only the member's own saved search is opened, and only it can be updated (asid)
					while ( dr.Read() && Request.Cookies["mid"]!=null && dr["intMemberId"].ToString()==Request.Cookies["mid"].Value) 
					{
						Session["asid"]=Request.QueryString["sid"].ToString();
						if (!(dr["vcCriteria"] is System.DBNull))
						{
							strDBSearch=dr["vcSearch"].ToString();
						}
					}
					// The reader is closed before dbclose so the connection is not released while
					// the reader still uses it.
					dr.Close();
					objAdTitle.dbclose();
					objAdTitle=null;
					// Runs after every list is bound, because restoring selects existing items by
					// their text.
					CallSelect ();

				}
				else 
				{
					Session["asid"]=null;
				}
			}
			// Runs on every request, postbacks included, because plain page fields such as
			// strTextData are not kept between requests.
			if (Request.QueryString["sid"] !=  null)
			{
				fnSetData("U");
			}
			else 
			{
				fnSetData("A");
			}
		}
		
		private void BindCategories()
		{
			clsCategory objCategory = new clsCategory();
			objCategory.IntType =1;
			// IntType 1 matches the e.intType=1 filter that ibtnSubmit_Click appends.
			lstCategory.DataSource=objCategory.CategorySelectAll();
			lstCategory.DataValueField = "intCategoryID";
			lstCategory.DataTextField = "vcCategory";
			lstCategory.DataBind();
			// The placeholder's value "Select..." is the marker that the submit loops skip, so
			// choosing "All Categories" adds no category filter.
			lstCategory.Items.Insert(0,new ListItem("All Categories","Select..."));
			objCategory.dbclose();
			objCategory=null;
			lstCategory.SelectedIndex=0;
		}

		
		private void StateGet()
		{
			clsGeneral objGeneral=new clsGeneral();
			objGeneral.VcCountryname="233";
			lstState.DataSource=objGeneral.StateGet();
			lstState.DataTextField="vcStateName";
			lstState.DataValueField="intStateID";
			lstState.DataBind();
			// Insert with a plain string gives the item "Select..." as both text and value, so it
			// matches the same skip test as the other placeholders.
			lstState.Items.Insert(0,"Select...");
			lstState.SelectedIndex=0;
			objGeneral.dbclose();
			objGeneral=null;
		}

		private void BindYears()
		{
			// i ends one above the number of years added, so i-2 is the index of the last year.
			int i=1;
			int j= System.Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["StartYear"].ToString());
			int year = System.DateTime.Today.Year;
			// The range runs from the StartYear setting through the current year. For example,
			// StartYear 2020 in 2023 adds 2020 to 2023 (four items), leaves i at 5 and selects
			// index 3, which is 2023, as the default "to" year. The "from" list keeps index 0.
			while(j <= year)
			{
				ddlFYear.Items.Add(j.ToString()); 
				ddlTYear.Items.Add(j.ToString());
				i++;j++;			
			}
			ddlTYear.SelectedIndex=i-2;
		}

		private void BindMakes()
		{
			clsMake objMake = new clsMake();
			lstMake.DataSource=objMake.MakeSelectAll();
			lstMake.DataValueField = "intMake";
			lstMake.DataTextField = "vcMake";
			lstMake.DataBind();
			// Any "All Makes" row returned by the data is removed, so only the placeholder added
			// next carries that text.
			ListItem findItem = lstMake.Items.FindByText("All Makes");
			lstMake.Items.Remove(findItem);
			lstMake.Items.Insert(0,new ListItem("All Makes","Select..."));
			objMake.dbclose();
			objMake=null;
			lstMake.SelectedIndex=0;
			// The model list starts with only its placeholder until makes are chosen.
			lstModel.Items.Insert(0,new ListItem("All Models","Select..."));
			lstModel.SelectedIndex=0;

		}	
		/// <summary>
		/// makeids is a SQL fragment built by BuildMakeids, not a list of ids.
		/// </summary>
		private void BindModels(string makeids)
		{
			// Cleared first so each rebind replaces the list. Any models chosen earlier are lost.
			lstModel.Items.Clear();
			clsModel objModel = new clsModel();
			objModel.VcMake=makeids;
			lstModel.DataSource=objModel.MakeModelsGet();
			lstModel.DataValueField = "intModel";
			lstModel.DataTextField = "vcModel";
			lstModel.DataBind();
			objModel.dbclose();
			objModel=null;
			lstModel.Items.Insert(0,new ListItem("All Models","Select..."));
			lstModel.SelectedIndex=0;			
		}
		private void BuildMakeids()
		{
			string strMakeIds;
			// Example: makes with values 3 and 7 give "and intMake in (3,7," here. Trim(',') then
			// drops the trailing comma before ")" is added, giving "and intMake in (3,7)".
			strMakeIds="and intMake in (";
			foreach(ListItem item in lstMake.Items) 
			{
				if (item.Selected==true && item.Value !="Select...") 
					strMakeIds=strMakeIds+item.Value +",";
			}
			strMakeIds=strMakeIds.Trim(',')+")";
			// With no make picked ("All Makes" alone, or none), no model is listed, only "All Models".
			if(strMakeIds=="and intMake in ()")
				strMakeIds="and 1=0";

			BindModels(strMakeIds);

		}
		private void CallSelect()
		{
			// The record has eight colon-separated parts: categories, "from,to" years, makes,
			// models, "low,high" prices, states, keyword and sort value.
			string[] strSearch;
			strSearch=(strDBSearch).Split(':');
			// Any exception, such as a missing part or a name no longer in a list (FindByText
			// returns null), ends the restore at that point. Fields already set keep their values.
			try
			{
				string[] strCat;
				strCat=(strSearch[0].ToString()).Split(',');
				int i,j,k,l;

				for (j=0;j<=strCat.Length-1;j++)
				{
					if (strCat[j].ToString().Length>0)
					{
						// The stored names are quoted, for example 'Coupe', so the quotes are
						// stripped before matching by text.
						lstCategory.Items.FindByText(strCat[j].ToString().Replace("'","")).Selected=true;
					}
				}

				string[] strYear;
				strYear=strSearch[1].ToString().Split(',');
				if (strYear[0].ToString().Trim().Length>0)
					ddlFYear.SelectedIndex=(ddlFYear.Items.IndexOf(ddlFYear.Items.FindByValue(strYear[0].ToString())));
				if (strYear[1].ToString().Trim().Length>0)
					ddlTYear.SelectedIndex=(ddlTYear.Items.IndexOf(ddlTYear.Items.FindByValue(strYear[1].ToString())));


				string[] strMakes;
				strMakes=(strSearch[2].ToString()).Split(',');
				for (k=0;k<=strMakes.Length-1;k++)
				{
					if (strMakes[k].ToString().Length>0)
					{
						lstMake.Items.FindByText(strMakes[k].ToString().Replace("'","")).Selected=true;
					}
				}
				// Models are rebound for the restored makes before the stored model names are
				// selected. Otherwise those names could not be found.
				BuildMakeids();

				string[] strModels;
				strModels=(strSearch[3].ToString()).Split(',');
				for (i=0;i<=strModels.Length-1;i++)
				{
					if (strModels[i].ToString().Length>0)
					lstModel.Items.FindByText(strModels[i].ToString().Replace("'","")).Selected=true;
				}

				string[] strPrice;
				strPrice =(strSearch[4].ToString()).Split(',');
				txtLPrice.Text=strPrice[0].ToString();
				txtHPrice.Text=strPrice[1].ToString();

				string[] strState;
				strState=(strSearch[5].ToString()).Split(',');
				for (l=0;l<=strState.Length-1;l++)
				{
					if (strState[l].ToString().Length>0)
					lstState.Items.FindByText(strState[l].ToString().Replace("'","")).Selected=true;
				}

				txtKeyword.Text=strSearch[6].ToString();
				if (strSearch[7].ToString().Length>0)
				{
					foreach(ListItem item in rblSortBy.Items) 
					{
						// An item is selected only when its text is found in the stored sort value
						// at a position greater than zero.
						if (strSearch[7].ToString().IndexOf(item.Text,0)>0)
							item.Selected=true;
					}
				}

			}
			catch(Exception)
			{
			}
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)

		{
			
			// Nothing is stored or redirected unless every validator on the page passes.
			if (Page.IsValid)
			{
			
				#region SetSessionValue

				Session["hdnSort1"] = rblSortBy.SelectedItem.Value;
				string strCategory="";
				string strLowPrice="";
                string strHighPrice="";

				foreach(ListItem item in lstCategory.Items) 
				{
					// Names are kept as quoted text with single quotes doubled, ready for the SQL
					// in lists below and for the saved record.
					if (item.Selected==true && item.Value !="Select...") strCategory=strCategory+"'"+item.Text.Replace("'","''")+"',";
				}
				strCategory=strCategory.Trim(',');
				string strMakeIds="";
				foreach(ListItem item in lstMake.Items) 
				{
					if (item.Selected==true && item.Value !="Select...") strMakeIds=strMakeIds+"'"+item.Text.Replace("'","''")+"',";
				}
				strMakeIds=strMakeIds.Trim(',');
				string strModelIds="";
				foreach(ListItem item in lstModel.Items) 
				{
					if (item.Selected==true && item.Value !="Select...") strModelIds=strModelIds+"'"+item.Text.Replace("'","''")+"',";
				}
				strModelIds=strModelIds.Trim(',');
				string strState="";
				foreach(ListItem item in lstState.Items) 
				{
					if (item.Selected==true && item.Value !="Select...") strState=strState+"'"+item.Text.Replace("'","''")+"',";
				}
				strState=strState.Trim(',');
				Session["Search"]="";
				string strSearhData="";
			
				if (strCategory.Length > 0)
					strSearhData=strSearhData+" and e.vcCategory in ("+ strCategory+")";

				// The year range is always added, even when no other field is filled.
				strSearhData=strSearhData+" and cast(A.vcYear as int)>="+Convert.ToInt32(ddlFYear.SelectedItem.Value)+" and cast(A.vcYear as int)<="+ Convert.ToInt32(ddlTYear.SelectedItem.Value);
							
				if (strMakeIds .Length > 0)
					strSearhData=strSearhData+" and b.vcMake in (" + strMakeIds+")";

				if (strModelIds.Length > 0)
					strSearhData=strSearhData+" and c.vcModel in (" + strModelIds+")";

				if (txtLPrice.Text.Trim().Length >0)
				{
					// Example: "$12,500" becomes "12500" and adds ">=12500". Text that does not
					// parse adds no bound, but the stripped text is still written to the record.
					strLowPrice=txtLPrice.Text.Replace(",","").Replace("$","");
					decimal decLowPrice;
					if (decimal.TryParse(strLowPrice, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decLowPrice))
						strSearhData=strSearhData+" and cast(A.mPrice as Decimal(10,2))>=" +decLowPrice.ToString(System.Globalization.CultureInfo.InvariantCulture)+"";
				}

				if (txtHPrice.Text.Trim().Length >0)
				{
					strHighPrice=txtHPrice.Text.Replace(",","").Replace("$","");
					decimal decHighPrice;
					if (decimal.TryParse(strHighPrice, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decHighPrice))
						strSearhData=strSearhData+" and cast(A.mPrice as Decimal(10,2))<=" +decHighPrice.ToString(System.Globalization.CultureInfo.InvariantCulture)+"";
				}

				if (strState .Length>0)
					strSearhData=strSearhData+ " and a.vcState in ("+ strState+")";

				

				if (txtKeyword.Text.Length > 0)
				{
					// One keyword is matched with a LIKE pattern against many listing, make,
					// model, category and state columns. The price comparison removes quotes
					// instead of doubling them.
					strSearhData =strSearhData+" and ( a.vcDescription like ('%"+txtKeyword.Text.Trim().Replace("'","''")+"%')"+
						" or A.vcTitle like ('%"+txtKeyword.Text.Trim().Replace("'","''")+"%')"+
						" or A.vcMake like('%"+txtKeyword.Text.Trim().Replace("'","''")+"%')"+
						" or B.vcMake like('%"+txtKeyword.Text.Trim().Replace("'","''")+"%')"+
						" or A.vcModel like('%"+txtKeyword.Text.Trim().Replace("'","''")+"%')"+
						" or C.vcModel like('%"+txtKeyword.Text.Trim().Replace("'","''")+"%')"+
						" or cast(A.mPrice as varchar) like('%"+txtKeyword.Text.Trim().Replace("'","")+"%')"+

						" or A.vcYear like('%"+txtKeyword.Text.Trim().Replace("'","''")+"%')"+
						" or A.vcState like('%"+txtKeyword.Text.Trim().Replace("'","''")+"%')" +

						" or e.vcCategory like('%"+txtKeyword.Text.Trim().Replace("'","''")+"%') "+

						" or A.vcCity like('%"+txtKeyword.Text.Trim().Replace("'","''")+"%')" +
						" or A.vcEngine like ('%"+txtKeyword.Text.Trim().Replace("'","''")+"%')"+
						" or A.vcTransmission like ('%"+txtKeyword.Text.Trim().Replace("'","''")+"%') "+ 
						" or A.vcInteriorColor like ('%"+txtKeyword.Text.Trim().Replace("'","''")+"%') "+ 
						" or A.vcExteriorColor like ('%"+txtKeyword.Text.Trim().Replace("'","''")+"%') "+ 
						" or A.vcMileage like ('%"+txtKeyword.Text.Trim().Replace("'","''")+"%') "+ 
						" )";
				}

				// The fragment always ends with the type filter and an ORDER BY on the chosen sort
				// value.
				strSearhData=strSearhData+" and e.intType=1 order by " + rblSortBy .SelectedItem.Value;
			
				Session["Search"]=strSearhData;
				// Written in the same part order that CallSelect splits on ':' and ','. Changing
				// either side breaks restoring saved searches.
				Session["SearchDetails"]=strCategory+":"+ddlFYear.SelectedItem.Value+","+ddlTYear.SelectedItem.Value+":"+strMakeIds+":"+strModelIds+":"+strLowPrice+","+ strHighPrice+":"+ strState+":"+ txtKeyword.Text.Trim().Replace("'","''")+":"+rblSortBy.SelectedItem.Value;
				Response.Redirect ("search_results.aspx");

				#endregion
                }
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load and click handlers are wired
			// before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.lstMake.SelectedIndexChanged += new System.EventHandler(this.lstMake_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lstMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds models from whatever makes are now selected, so earlier model choices are
			// reset to "All Models".
			BuildMakeids();
		}
		/// <summary>
		/// "U" selects the saved-search editing text and any other value selects the new-search
		/// text. The results go into the three public strings.
		/// </summary>
		private void fnSetData(string type)
		{
			if(type=="U")
			{
				string str = "Below you will see your <b>SAVED VEHICLE SEARCH</b> as you originally entered it.  If you want to modify this saved search, ";
				str=str+ "all you have to do is change any of the fields below and then click search.  The following page will display the search results fitting the parameters you put in below.<br><br>On the next results page you can click on the red <font color='red'><b>UPDATE</b></font> button to save your search with any modifications you just made.<br><br>If you want new listings emailed to you that match this saved search, click on the Email Alerts On box in your Saved Searches tab of your Member Console.  The box is located on the same line of this Saved Search.<br><br><div class='textblack12b' align='center'>Still not able to find what your looking for?<br><br>Place a Classified Ad for any Wanted Classic Car For Sale, Muscle Car For Sale, or Hot Rod For Sale in our Community <A HREF='post_ad.aspx' class='linkbluebu'><span style='FONT-SIZE:12px'>here.</span></A></div>";
				strTextData=str;
				strTitle="Editing Your Saved Vehicle Search";
				strHead="EDITING YOUR SAVED VEHICLE SEARCH";
			}
			else
			{
				string str = "Looking to find that perfect Muscle Car For Sale, or Hot Rod For Sale that you ";
				str=str+ "can add to your collection?  How about making an investment in one of today's fastest appreciating Classic Cars?  No matter what your interests are, use the search form below to find that perfect next vehicle!";
				str=str+"<br><br> If you don't find your dream car today, just save the search on the next page. This way you can get emailed new vehicle listings that match exactly what you’re looking for the day they are listed.(Free Membership needed to save searches)<div class='textblack12b' align='center'>Still not able to find what your looking for?<br><br>Place a Classified Ad for any Wanted Classic Car For Sale, Muscle Car For Sale, or Hot Rod For Sale in our Community <A HREF='post_ad.aspx' class='linkbluebu' style='font-size:12px'>here</A></div>";
				strTextData=str;
				strTitle="Classic Cars For Sale, Muscle Cars For Sale, Hot Rods For Sale";
				strHead="ADVANCED SEARCH";
			}

		}

	}
}
