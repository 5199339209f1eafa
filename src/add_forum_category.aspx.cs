/*
 * Adds a forum category from a web form: when the image button is clicked and validation passes,
 * the trimmed name goes to clsForum for insertion. Success redirects to the category list; failure
 * shows the returned error on the page.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	public class add_forum_category : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnAddNew;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtCategoryName;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrCategoryName;

		private void ibtnAddNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Insertion is skipped unless every validator on the page passes, including the
			// required category name.
			if(Page.IsValid)
			{
				clsForum objForum = new clsForum();
				objForum.VcCatName = txtCategoryName.Text.Trim();
				
				// Zero means success; any other result leaves the error text in VcErrorMsg.
				if( objForum.ForumCategoryInsert() == 0)
				{
					// The connection is closed before Redirect, because Redirect ends the response
					// and later lines would not run.
					objForum.dbclose();
					objForum = null;
					// Kept in session so it survives the redirect.
					Session["type"]="A";

					Response.Redirect("forum_category.aspx");
				}
				else
				{
					lblMessage.Text = objForum.VcErrorMsg;
					objForum.dbclose();
					objForum = null;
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
			this.ibtnAddNew.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnAddNew_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
