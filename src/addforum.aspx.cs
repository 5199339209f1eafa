namespace Classic 
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for addforum.
	/// </summary>
	public class addforum : System.Web.UI.Page
	{

		/// <summary>
		/// Binds the forum categories
		/// </summary>
		private void BindCategories()
		{
			clsForum objForum = new clsForum();
			ddlCategory.DataSource = objForum.ForumCategoryList();
			ddlCategory.DataBind();
			objForum.dbclose();			
			objForum = null;
			// The "Select" item is inserted after DataBind because binding replaces the whole item
			// list. Its value "0" stays at index 0 so the page opens with no category chosen.
			ddlCategory.Items.Insert(0,new ListItem("Select","0"));   

		}

		/// <summary>
		/// Inserts the forum and redirects to forum_moderation page
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtnAddNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid == true)
			{

				clsForum objForum = new clsForum();
				
				// SelectedValue goes through int.Parse, so every category value in the list must
				// be numeric. The "Select" item gives 0.
				objForum.IntCatId=int.Parse(ddlCategory.SelectedValue);			
				objForum.VcPostTitle = txtForumTitle.Text.Trim();
				objForum.VcPostDesc = txtDescription.Text.Trim();

				// ForumPostInsert returns 0 on success. Any other value leaves the reason in
				// VcErrorMsg, which is shown on this page.
				if(objForum.ForumPostInsert() == 0)
				{
					// The connection is closed before the redirect. Response.Redirect ends the
					// request, so nothing after it runs.
					objForum.dbclose();					
					objForum = null;
					Session["type"]="A";
					
					Response.Redirect("forum_moderation.aspx?nav=FMS");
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtnAddNew.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnAddNew_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Loads the description onChange event and call Bind Function
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{		
			if(!(Page.IsPostBack))
			{
				// The client-side handler is attached only on the first request, together with the
				// first binding of the categories.
				txtDescription.Attributes.Add("onChange","javascript: return validateDescription();"); 
				BindCategories();					
			}			
		}

		protected System.Web.UI.WebControls.RequiredFieldValidator valrDescription;
		protected System.Web.UI.WebControls.DropDownList ddlCategory;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrForumTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrCategory;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtForumTitle;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.ImageButton ibtnAddNew;
	
	}
}
