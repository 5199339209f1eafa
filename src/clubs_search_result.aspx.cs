/*
 * Shows the car clubs that match search criteria kept in session. Page_Load binds the grid only
 * when the query string carries type=inte. GetIntrestsResults copies each session key that is
 * present onto a clsClubCategory, binds the returned data set to dgResults, and hides the grid
 * with a message when nothing matches. Paging rebinds through the same method.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for clubs_search_result.
	/// </summary>
	public class clubs_search_result : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgResults;
		protected System.Web.UI.WebControls.Label lblMsg;	

		public void dgResults_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is set before rebinding; the new page appears only once the data source is
			// bound again.
			dgResults.CurrentPageIndex =  e.NewPageIndex;
    		GetIntrestsResults();
		}
		
		public void GetIntrestsResults() 
		{
			dgResults.Visible = true;
			clsClubCategory objclsClubCategory	= new clsClubCategory();		
			// A criterion is copied only when its session key exists; an absent key leaves the
			// property as clsClubCategory initialises it.
			if(Session["Affiliates"]!=null)
				objclsClubCategory.VcAffiliate = Session["Affiliates"].ToString();
			if(Session["Make"]!=null)
				objclsClubCategory.VcMake      = Session["Make"].ToString();
			if(Session["Model"]!=null)
				objclsClubCategory.VcModel     = Session["Model"].ToString();
			if(Session["Year1"]!=null)
				objclsClubCategory.VcYear1     = Session["Year1"].ToString();
			if(Session["Year2"]!=null)
				objclsClubCategory.VcYear2     = Session["Year2"].ToString();
			if(Session["Country"]!=null)
				objclsClubCategory.VcCountry   = Session["Country"].ToString();
			if(Session["State"]!=null)
				objclsClubCategory.VcState     = Session["State"].ToString();
			if(Session["KeyWord"]!=null)
				objclsClubCategory.VcKeyWord   = Session["KeyWord"].ToString();

			if (Session["CarClub"]!=null) 
				objclsClubCategory.VcCarClub   = Session["CarClub"].ToString();

			DataSet dsClubMembers	= new DataSet();	
			dsClubMembers			= objclsClubCategory.GetCarClubs();
		
			dgResults.DataSource	= dsClubMembers;
			dgResults.DataBind();			
			
			// Items counts the rows bound to the current page; zero means no club matched.
			if (dgResults.Items.Count==0)
			{						
				lblMsg.Text  = "There are no matching results";
				dgResults.Visible = false;			
			}
		
			dsClubMembers.Dispose(); 
			dsClubMembers  = null;
			objclsClubCategory.dbclose();
			objclsClubCategory = null;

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
			this.dgResults.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgResults_PageChanged);this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Other type values, or none, leave the grid unbound; if a paging postback still
			// carries type=inte, the grid is bound here and again in dgResults_PageChanged.
			if((Request.QueryString["type"]=="inte"))
				GetIntrestsResults();
		}
	}
}
