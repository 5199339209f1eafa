/*
 * Shows and updates one member's expiry date. Page_Load runs GetExpDateDetails on every request,
 * which reads the member id from the "mid" query string and loads the stored date into
 * objMemberExpDate. On postback, ibtnUpdate_Click uses that loaded state to save the typed date,
 * logs the old and new values, and redirects when UpdateExpDate returns 0.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
namespace Classic.valbeVo
{
	public class edit_member_exp_date :  System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
		protected System.Web.UI.WebControls.Label lblHead;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrEdate;
		protected System.Web.UI.WebControls.ValidationSummary valsTestimonials;

		/// <summary>
		/// Shared between load and click within one request: the click handler logs IntMemberId and
		/// DtExistingExpDate filled in by GetExpDateDetails.
		/// </summary>
		clsMemberExpiryDate objMemberExpDate=new clsMemberExpiryDate();

		public void GetExpDateDetails()
		{
			objMemberExpDate.IntMemberId=int.Parse(Request.QueryString["mid"]);
			SqlDataReader dr;
			dr=objMemberExpDate.GetExistingExpDate();
			if (dr.HasRows)
			{
				while (dr.Read())
				{
					if (dr["dtExpiresOn"]!=System.DBNull.Value)
					{
						// Fills the box only on first load, so a date typed before postback is not
						// overwritten before the click handler reads it.
						if (!this.Page.IsPostBack)
							this.txtDate.Text=DateTime.Parse(dr["dtExpiresOn"].ToString()).ToShortDateString();

						// Set on postbacks too; if several rows have dates, the last one read is
						// kept.
						objMemberExpDate.DtExistingExpDate=DateTime.Parse(dr["dtExpiresOn"].ToString());
					}
				}
				dr.Close();
			}
			else
				this.lblMsg.Text=objMemberExpDate.VcErrorMsg;
			objMemberExpDate.dbclose();
		}
		private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (this.Page.IsValid)
			{
				objMemberExpDate.DtNewExpDate=DateTime.Parse(this.txtDate.Text);
				// Only 0 counts as success; any other value shows VcErrorMsg.
				if (objMemberExpDate.UpdateExpDate()==0)
				{
					clsGeneral.WriteLog(Request.Cookies["vcUserName"].Value,objMemberExpDate.DtExistingExpDate.ToString(),objMemberExpDate.DtNewExpDate.ToString(),objMemberExpDate.IntMemberId.ToString(),1);
					objMemberExpDate.dbclose();
					objMemberExpDate=null;
					Response.Redirect("hvtSubscribers.aspx?nav=HVTS&type=UpdateExp");
				}
				else
				{
					lblMsg.Text=objMemberExpDate.VcErrorMsg;
					objMemberExpDate.dbclose();
					objMemberExpDate=null;
				}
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
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
				this.lblHead.Text="Edit HVT Expiry Date: ";
			// Runs on postbacks as well, because the click event fires after Load and needs the
			// member id and existing date.
			GetExpDateDetails();
		}
	}
}
