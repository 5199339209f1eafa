/*
 * Drives a vehicle search form. The first request fills the category and make lists from data
 * objects and fills two year dropdowns from a configured start year up to the current year. The
 * "get models" button fills the model list for the selected makes. Submit turns every selection
 * into a SQL condition fragment, which is stored in Session["Search"], along with a
 * colon-separated summary in Session["SearchDetails"], and then redirects to search_results.aspx.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for vehicle_locator.
	/// </summary>
	public class vehicle_locator : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.ListBox lstCategory;
		protected System.Web.UI.WebControls.DropDownList ddlFYear;
		protected System.Web.UI.WebControls.DropDownList ddlTYear;
		protected System.Web.UI.WebControls.ListBox lstMake;
		protected System.Web.UI.WebControls.ImageButton ibtnGetModels;
		protected System.Web.UI.WebControls.ListBox lstModel;
		protected System.Web.UI.WebControls.TextBox txtLPrice;
		protected System.Web.UI.WebControls.CompareValidator cmpLPrice;
		protected System.Web.UI.WebControls.TextBox txtHPrice;
		protected System.Web.UI.WebControls.CompareValidator cmpHPrice;
		protected System.Web.UI.WebControls.TextBox txtKeyword;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected string strDBSearch;
	
		private void Page_Load(object sender, System.EventArgs e)
		{			
			// These two session entries are cleared on every request, postbacks included.
			Session["sid"]=null;
			Session["asid"]=null;
			if(!Page.IsPostBack)
			{
				BindCategories();
				BindYears();
				BindMakes();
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
			this.ibtnGetModels.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnGetModels_Click);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		

		private void BindCategories()
		{
			clsCategory objCat=new clsCategory();
			objCat.IntType=1;
			lstCategory.DataSource=objCat.CategorySelectAll();
			lstCategory.DataValueField="intCategoryID";
			lstCategory.DataTextField="vcCategory";
			lstCategory.DataBind();
			// Insert(int, string) creates an item whose Text and Value are both "Select...". That
			// is why the filters below compare Value with that text.
			lstCategory.Items.Insert(0,"Select...");
			objCat.dbclose();
			objCat=null;
			lstCategory.SelectedIndex=0;
		}
		/// <summary>
		/// With StartYear 2000 and a current year of 2005, the loop adds 2000 through 2005 (six
		/// items) and j ends at 7. SelectedIndex 5 therefore preselects the current year as the
		/// upper bound. If StartYear is later than the current year, no items are added.
		/// </summary>
		private void BindYears()
		{
			int i=0;
			int j=1;
			// If the "StartYear" key is absent, AppSettings returns null and ToString throws.
			i=int.Parse(ConfigurationSettings.AppSettings["StartYear"].ToString());
			for(;i<=DateTime.Today.Year;i++)
			{
				ddlFYear.Items.Add(i.ToString());
				ddlTYear.Items.Add(i.ToString());
				j++;
			}
			ddlTYear.SelectedIndex=j-2;
		}

		private void BindMakes()
		{
			clsMake objMake=new clsMake();
			lstMake.DataSource=objMake.MakeSelectAll();
			lstMake.DataValueField="intMake";
			lstMake.DataTextField="vcMake";
			lstMake.DataBind();
			lstMake.Items.Insert(0,"Select...");
			objMake.dbclose();
			objMake=null;
			lstMake.SelectedIndex=0;
		}
		/// <summary>
		/// makeids is a ready SQL fragment handed to clsModel. The list is cleared first so that
		/// repeated clicks do not pile up models.
		/// </summary>
		private void BindModels(string makeids)
		{
			lstModel.Items.Clear();
			clsModel objModel=new clsModel();
			objModel.VcMake=makeids;
			lstModel.DataSource=objModel.MakeModelsGet();
			lstModel.DataValueField="intModel";
			lstModel.DataTextField="vcModel";
			lstModel.DataBind();
			objModel.dbclose();
			objModel=null;
			lstModel.Items.Insert(0,"Select...");
			lstModel.SelectedIndex=0;
		}
		private void ibtnGetModels_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BuildMakeids();
		}
		/// <summary>
		/// With make values 3 and 7 selected, the result is "and intMake in (3,7)". With none
		/// selected, it is "and intMake in ()". Trim(',') removes the trailing comma.
		/// </summary>
		private void BuildMakeids()
		{
			string makeids="and intMake in (";
			foreach(ListItem objMakeItem in lstMake.Items)
			{
				if((objMakeItem.Selected)&&(objMakeItem.Value!="Select..."))
				{
					makeids=makeids+objMakeItem.Value+",";
				}
			}
			makeids=makeids.Trim(',') + ")";
			BindModels(makeids);
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// If a validator fails, nothing is stored and ValidationSummary shows the errors.
			if(Page.IsValid)
			{			
				string catids="";
				foreach(ListItem objCatItem in lstCategory.Items)
				{
					if((objCatItem.Selected)&&(objCatItem.Value!="Select..."))
					{
						// Uses the item's text, not its value, and doubles each single quote, so
						// Bob's becomes 'Bob''s'. The selections are joined as 'Sedan','Truck'.
						catids=catids+"'"+objCatItem.Text.Replace("'","''")+"',";
					}
				}
				catids=catids.Trim(',');			
				string makeids="";
				foreach(ListItem objMakeItem in lstMake.Items)
				{
					if((objMakeItem.Selected)&&(objMakeItem.Value!="Select..."))
					{
						makeids=makeids+"'"+objMakeItem.Text.Replace("'","''")+"',";
					}
				}
				makeids=makeids.Trim(',');			
				string modelids="";
				foreach(ListItem objModelItem in lstModel.Items)
				{
					if((objModelItem.Selected)&&(objModelItem.Value!="Select..."))
					{
						modelids=modelids+"'"+objModelItem.Text.Replace("'","''")+"',";
					}
				}
				modelids=modelids.Trim(',');
				Session["Search"]="";
				strDBSearch="";
				// Year bounds are always added, and the other filters only when they are
				// non-empty. Category Truck with years 1990 to 1995 gives " and e.vcCategory in
				// ('Truck') and cast(A.vcYear as int)>=1990 and cast(A.vcYear as int)<=1995", and
				// the type filter and order by are appended last.
				if(catids.Length>0)
					strDBSearch=strDBSearch+" and e.vcCategory in ("+catids+")";
				strDBSearch=strDBSearch+" and cast(A.vcYear as int)>="+Convert.ToInt32(ddlFYear.SelectedItem.Value);
				strDBSearch=strDBSearch+" and cast(A.vcYear as int)<="+Convert.ToInt32(ddlTYear.SelectedItem.Value);
				if(makeids.Length>0)
					strDBSearch=strDBSearch+" and b.vcMake in ("+makeids+")";
				if(modelids.Length>0)
					strDBSearch=strDBSearch+" and c.vcModel in ("+modelids+")";
				// Convert.ToDecimal parses with the current culture and throws on non-numeric
				// text. The invariant-culture output puts a '.' decimal separator into the SQL.
				if(txtLPrice.Text.Trim().Length>0)
					strDBSearch=strDBSearch+" and cast(A.mPrice as Decimal(10,2))>="+Convert.ToDecimal(txtLPrice.Text.Trim()).ToString(CultureInfo.InvariantCulture);
				if(txtHPrice.Text.Trim().Length>0)
					strDBSearch=strDBSearch+" and cast(A.mPrice as Decimal(10,2))<="+Convert.ToDecimal(txtHPrice.Text.Trim()).ToString(CultureInfo.InvariantCulture);
				// IN with a single value matches the whole description exactly, not a part of it.
				if(txtKeyword.Text.Trim().Length>0)
					strDBSearch=strDBSearch+" and a.vcDescription in ('"+txtKeyword.Text.Trim().Replace("'","''")+"')";
				strDBSearch=strDBSearch+ " and e.intType=1 order by a.dtDate";
				Session["Search"]=strDBSearch;
				// Layout: categories : from,to : makes : models : low,high : empty field : keyword
				// : sort column.
				Session["SearchDetails"]=catids+":"+ddlFYear.SelectedItem.Value+","+ddlTYear.SelectedItem.Value+":"+makeids+":"+modelids+":"+txtLPrice.Text.Trim()+","+txtHPrice.Text.Trim()+"::"+txtKeyword.Text.Trim()+":a.dtDate";
				// Redirect ends this response, so no code runs after it.
				Response.Redirect("search_results.aspx");
			}
		}
	}
}
