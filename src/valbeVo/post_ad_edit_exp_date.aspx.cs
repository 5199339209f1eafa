/*
 * Lets a user change an ad's expiry date. On every request, Page_Load calls GetExpDateDetails,
 * which reads the ad id from the "aid" query value and loads the stored date into dtExistingdate.
 * On the first visit it also copies that date into txtDate. When the update button is clicked, the
 * new date is saved; a result of 0 writes an old/new log entry and redirects, and any other result
 * shows the error text.
 */
namespace Classic.valbeVo
{
	using System;
	using System.Web.UI;
	using System.Data.SqlClient;


	public class post_ad_edit_exp_date : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.Label lblHead;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrEdate;
		protected System.Web.UI.WebControls.ValidationSummary valsTestimonials;
		protected System.Web.UI.WebControls.Label lblMsg;
		clsAdTitle objAdExpDate = new clsAdTitle();
		/// <summary>
		/// Refilled on each request before the click handler runs. It stays DateTime.MinValue if
		/// there is no row or the date is null.
		/// </summary>
		private System.DateTime dtExistingdate;

		private void InitializeComponent()
		{    
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		#region Public void GetExpDateDetails()
		public void GetExpDateDetails()
		{
			// int.Parse throws if "aid" is missing or not numeric.
			objAdExpDate.IntAdTitle=int.Parse(Request.QueryString["aid"]);
			SqlDataReader objDr=objAdExpDate.GetExistingExpDate();
			if(objDr.HasRows) 
			{
				while(objDr.Read()) 
				{
					if(objDr["exDate"]!=System.DBNull.Value)
					{
						// Skipped on postback, so the user's typed date is not overwritten before
						// the click handler reads it.
						if(!Page.IsPostBack)
							txtDate.Text=(System.DateTime.Parse(objDr["exDate"].ToString())).ToShortDateString();  
						dtExistingdate=System.DateTime.Parse(objDr["exDate"].ToString());
					}

				}
				objDr.Close();
			}	
			else
				lblMsg.Text=objAdExpDate.VcErrorMsg;
			objAdExpDate.dbclose();


		}
		#endregion


		#region private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid) 
			{
				// The validator only requires text; DateTime.Parse throws on an unparseable date.
				objAdExpDate.ExDate=System.DateTime.Parse(txtDate.Text);
				int result=objAdExpDate.UpdateExpDate();
				if(result==0) 
				{
					clsGeneral.WriteLog(Request.Cookies["vcUserName"].Value,dtExistingdate.ToString(),objAdExpDate.ExDate.ToString(),objAdExpDate.IntAdTitle.ToString(),2);
					objAdExpDate.dbclose();
					objAdExpDate=null;
					Response.Redirect("ads_list.aspx?nav=ADM&type=UpdateExp");
				} 
				else
				{
					lblMsg.Text=objAdExpDate.VcErrorMsg;
					objAdExpDate.dbclose();
					objAdExpDate=null;
				}
			}
		}
		#endregion

		#region private void Page_Load(object sender, System.EventArgs e)
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
				lblHead.Text="Edit Ads Expiry Date: ";
			// Runs on postbacks too, because Load precedes the button's click event and the log
			// needs dtExistingdate.
			GetExpDateDetails();

		}
		#endregion
	}
}
