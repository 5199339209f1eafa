/*
 * Adds a business category typed into a form. After validation passes, the trimmed name goes to
 * clsBusinessCategory.BusinessCategoryInsert. A zero result redirects to the category list, and
 * any other result shows a failure message.
 */
namespace Classic
{
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for add_business_category.
	/// </summary>
	public class add_Business_category : System.Web.UI.Page
	{

        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.ImageButton ibtnAdd;
        protected System.Web.UI.WebControls.TextBox txtCategoryName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;

			
		private void Page_Load(object sender, System.EventArgs e)
		{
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
            this.ibtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void ibtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Nothing is inserted unless every validator passes, including the one for the
            // required category name.
            if (this.Page.IsValid)
            {
                clsBusinessCategory objBizCat = new clsBusinessCategory();

                objBizCat.VcName = txtCategoryName.Text.Trim();
                int rv = objBizCat.BusinessCategoryInsert();

                // Response.Redirect ends the request, so the close and release after this if/else
                // run only when the insert returned a non-zero value.
                if (rv == 0)
                {
                    objBizCat.dbclose();
                    objBizCat = null;
                    Response.Redirect("businesscategories_list.aspx?status=sbca");
                }
                else
                    lblMessage.Text = "Failed to add Business Category";

                objBizCat.dbclose();
                objBizCat = null;
            }
        }
	}
}
