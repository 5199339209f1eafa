namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for edit_forum_category.
	/// </summary>
	public class edit_forum_category : System.Web.UI.Page
	{
		protected ImageButton ibtnEdit;
		protected Label lblMessage;
		protected TextBox txtCategoryName;
		protected ValidationSummary ValidationSummary;
		protected RequiredFieldValidator valrCategoryName;

		#region "Page Events"
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!Page.IsPostBack)
				GetCategoryData();
		}

		private void ibtnEdit_Click(object sender, ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				// The query string must carry a numeric intCatId; int.Parse throws otherwise. A
				// return of zero from ForumCategoryUpdate counts as success.
				clsForum objForum=new clsForum();	
				//Category Id to update
				objForum.IntCatId=int.Parse(Request.QueryString["intCatId"]);
				//Category name
				objForum.VcCatName=txtCategoryName.Text.Trim();
			
				if (objForum.ForumCategoryUpdate()==0)
				{
					// Closed before the redirect, since Response.Redirect ends the request and
					// nothing after it runs.
					objForum.dbclose();	
					objForum=null;
					//To Display Records Updated Message
					Session["type"]="E";
					Response.Redirect("forum_category.aspx?nav=CAT");
				}
				else
				{
					// On failure the page stays open and shows the class's error message.
					lblMessage.Text=objForum.VcErrorMsg;
					objForum.dbclose();	
					objForum=null;
				}
			}
		}

		#endregion

		#region "Web Form Designer generated code"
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

		#region "Bind Functions"
		private void GetCategoryData()
		{
			clsForum objForum=new clsForum();	
			//Id of Category to be fetched
			objForum.IntCatId=int.Parse(Request.QueryString["intCatId"]);
			//To Execute SelectForumCategory Procedure
			SqlDataReader dr=objForum.SelectForumCategory();		

			// When no category matches, the text box stays empty.
			if(dr.Read())
			{
				txtCategoryName.Text =dr["vcCatName"].ToString();
				dr.Close();
			}
			objForum.dbclose();	
			objForum=null;
		}
		#endregion
	}
}
