/*
 * Lets a user view and change the price of one ad plan, chosen by the "pid" query string value. On
 * first load it reads the plan's name and price through clsAdTitle into a label and a text box. A
 * valid click on the image button saves the trimmed price under the same pid, then either
 * redirects to the plans list or shows an error message.
 */
namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for edit_plan.
	/// </summary>
	public class edit_plan : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtPrice;
		protected System.Web.UI.WebControls.CompareValidator cmpPrice;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPrice;
		protected System.Web.UI.WebControls.ImageButton ibtnEdit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.Label lblMessage;

		#region Web Form Designer generated code
		/// <summary>
		/// Handlers are attached here, during Init, so they are in place before the Load event.
		/// </summary>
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
			this.ibtnEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnEdit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only on the first request; on postback the text box keeps the user's edited price
			// instead of the stored one.
			if(!Page.IsPostBack)
			{
				if(Request.QueryString["pid"]!=null)
				{
					clsAdTitle objAdTitle=new clsAdTitle();
					
					objAdTitle.IntAdPlan=Convert.ToInt32(Request.QueryString["pid"]);
					SqlDataReader dr=objAdTitle.AdPlanPriceDetails();
					// If several rows come back, the last row's non-null values win; a null column
					// leaves that control's previous text.
					while(dr.Read())
					{
						if (dr["vcName"]!=System.DBNull.Value)
							lblName.Text=dr["vcName"].ToString();
						if(dr["mPrice"]!=System.DBNull.Value)
							txtPrice.Text=dr["mPrice"].ToString();
					}
					// The reader is closed before dbclose, which finishes with the object's
					// database connection.
					dr.Close();
					objAdTitle.dbclose();
					objAdTitle=null;
				}
			}

		}
		private void ibtnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.Page.IsValid == true)
			{
				clsAdTitle objAdtitle=new clsAdTitle();
				objAdtitle.IntAdPlan=Convert.ToInt32(Request.QueryString["pid"]);
				objAdtitle.MPrice=Convert.ToDecimal(txtPrice.Text.Trim());
								
				// A return of 0 counts as success; any other value keeps the user on this page
				// with the failure message.
				if(objAdtitle.AdPlanPriceUpdate()==0)
				{
					Response.Redirect("plans_list.aspx?status=spu&nav=PPM");
				}
				else
					lblMessage.Text="Failed to edit plan price";
			}
		}
	}
}
