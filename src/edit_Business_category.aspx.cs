/*
 * Lets an administrator rename the business category identified by the bcid query value. On the
 * first request Page_Load reads the current name into the text box. On a valid postback
 * ibtnEdit_Click sends the edited name back and, on success, redirects to the category list with a
 * status code.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Summary description for edit_Business_category.
	/// </summary>
	public class edit_Business_category : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnEdit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
		protected System.Web.UI.WebControls.TextBox txtCategoryName;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		
		private void ibtnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{	clsBusinessCategory objEditCategory = new clsBusinessCategory();
				// The query string is still present on the postback, so the category id is read
				// from it again rather than stored in the page.
				objEditCategory.IntBusinessId=Convert.ToInt32(Request.QueryString["bcid"]);
				objEditCategory.VcName=txtCategoryName.Text;
				// BusinessCategoryUpdate returning 0 counts as success; any other value keeps the
				// user on this page with an error.
				if(objEditCategory.BusinessCategoryUpdate()==0)
					Response.Redirect("businesscategories_list.aspx?status=sbcu"+"&nav=BCM");
				else
					lblMessage.Text="Failed to edit Business Category";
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
			this.ibtnEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnEdit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				if(Request.QueryString["bcid"]!=null)
				{
					clsBusinessCategory objEditCategory = new clsBusinessCategory();
					objEditCategory.IntBusinessId=Convert.ToInt32(Request.QueryString["bcid"]);
					SqlDataReader dr= objEditCategory.GetBusinessCategoryDetails();
					// If the reader returns several rows, the name from the last one wins; with no
					// rows the box stays empty.
					while(dr.Read())
					{
						
						if(dr["vcName"]!=System.DBNull.Value)
							txtCategoryName.Text=dr["vcName"].ToString();
						
					}
					dr.Close();
					objEditCategory.dbclose();
					objEditCategory = null;
				}
			}
		}
	}
}
