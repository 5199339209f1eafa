/*
 * Builds a search-results link from a make, a model and a year range chosen in drop-downs. The
 * first load fills the years from the StartYear setting up to the current year, binds the makes,
 * and then binds the models. Changing the make rebinds the models. The submit button turns the
 * choices into a query string and shows the full link, built on the url setting, in lblLink.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI.HtmlControls;
namespace Classic.valbeVo
{
	public partial class add_link : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.DropDownList drpMake;
		protected System.Web.UI.WebControls.DropDownList drpModel;
		protected System.Web.UI.WebControls.HyperLink hlkSearch;
		protected System.Web.UI.WebControls.DropDownList ddlFYear;
		protected System.Web.UI.WebControls.DropDownList ddlTYear;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblLink;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				BindYears();
				GetMakes();
				GetModels();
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpMake.SelectedIndexChanged += new System.EventHandler(this.drpMake_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Binds all makes, removes the "All Makes" row, and puts an empty-valued "Select Make"
		/// prompt at index 0. When no rows come back, the class's error message is shown instead.
		/// </summary>
		public void GetMakes()
		{
			clsMake objMake = new clsMake();
			SqlDataReader sdr = objMake.MakeSelectAll();
			if(sdr.HasRows)
			{
				drpMake.DataSource=sdr;
				drpMake.DataTextField="vcMake";
				drpMake.DataValueField="intMake";
				drpMake.DataBind();
				ListItem item=drpMake.Items.FindByText("All Makes");
				drpMake.Items.Remove(item);
				drpMake.Items.Insert(0,new ListItem("Select Make",""));
			}
			else
				lblMsg.Text = objMake.VcErrorMsg;
			
			objMake.dbclose();
			objMake=null;		
		}

		public void GetModels()
		{
			clsModel objModel = new clsModel();
			SqlDataReader sdr;
			// Index 0 is the prompt, so with no make chosen every model is loaded; otherwise only
			// the selected make's models are loaded. On the first load the make list has just been
			// bound with the prompt at 0, so all models are shown.
			if (drpMake.SelectedIndex!=0)
			{
				objModel.IntMake = int.Parse(drpMake.SelectedItem.Value.ToString());
				sdr=objModel.ModelGet();
			}
			else
				sdr=objModel.ModelSelectAll();
			
			if(sdr.HasRows)
			{
				drpModel.DataSource = sdr;
				drpModel.DataTextField = "vcModel";
				drpModel.DataValueField = "intModel";
				drpModel.DataBind();
				ListItem item=drpModel.Items.FindByText("All Models");
				drpModel.Items.Remove(item);
				drpModel.Items.Insert(0,new ListItem("Select Model",""));
				
			}
			else
			{
				// With no rows the list is emptied down to the prompt, so models of an earlier
				// make do not stay behind.
				drpModel.Items.Clear();
				drpModel.Items.Insert(0,new ListItem("Select Model",""));
				lblMsg.Text=objModel.VcErrorMsg;
			}
			objModel.dbclose();
			objModel=null;
		}

		/// <summary>
		/// Both year lists get the same years, from StartYear up to the current year. The from list
		/// starts on the first year and the to list on the last. If StartYear is three years before
		/// the current year, the loop adds four years and leaves i at 5, so i-2 selects index 3,
		/// the current year.
		/// </summary>
		private void BindYears()
		{
			int start_year;
			int i = 1;
			start_year=int.Parse(ConfigurationSettings.AppSettings["StartYear"].ToString());

			for(;start_year<=DateTime.Today.Year;i++,start_year++)
			{
				ddlFYear.Items.Add(start_year.ToString());
				ddlTYear.Items.Add(start_year.ToString());
			}
			ddlFYear.SelectedIndex=0;
			ddlTYear.SelectedIndex=i-2;
		}

		private void drpMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetModels();
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strMakeModel="";
			string link="";
			// Index 0 of each list is the prompt and is skipped. For example, make A, model B and
			// a to-year left at index 0 give make=A&model=B&fyear=<chosen year>.
			if(drpMake.SelectedIndex!=0)
			{
				strMakeModel="make="+ drpMake.SelectedItem.ToString();
				link=drpMake.SelectedItem.ToString() + ".aspx";
			}
			if(drpModel.SelectedIndex!=0)
				if(strMakeModel.Length!=0)
				{
					strMakeModel +="&model=" + drpModel.SelectedItem.ToString();
					link = drpMake.SelectedItem.ToString() + "/" + drpModel.SelectedItem.ToString() + ".aspx";
				}
				else
				{
					strMakeModel="model=" + drpModel.SelectedItem.ToString();
					link =  drpModel.SelectedItem.ToString() + ".aspx";
				}
			
			if(strMakeModel.Length!=0)
				strMakeModel += "&fyear=" + ddlFYear.SelectedItem.ToString();
			else
				strMakeModel="fyear=" + ddlFYear.SelectedItem.ToString();
			// The to-year is left out when its first entry is selected, while the from-year is
			// always added.
			if(ddlTYear.SelectedIndex!=0)
				if(strMakeModel.Length!=0)
					strMakeModel +="&tyear=" + ddlTYear.SelectedItem.ToString();
				else
					strMakeModel="tyear=" + ddlTYear.SelectedItem.ToString();
			
			string url = ConfigurationSettings.AppSettings["url"].ToString();
			if(strMakeModel.Length!=0)
			{
				// The same query string is used both as the href and as the visible link text, and
				// the link opens in a new window.
				lblLink.Text = "<a target='_blank' href='" + url + "search_results.aspx?" + strMakeModel + "'>" + url + "search_results.aspx?" + strMakeModel + "</a>";
				lblLink.Font.Bold=true;
			}
			else
			{
				lblLink.Text = "<a target='_blank' href='" + url + "search_results.aspx'>" + url + "search_results.aspx</a>";
				lblLink.Font.Bold=true;
			}
		}

		private bool flag = false;
		
	}
}
