namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
  

	/// <summary>
	///		Summary description for editForum.
	/// </summary>
	public class edit_forum : System.Web.UI.Page
	{
		protected DropDownList ddlCategory;
		protected ImageButton ibtnEdit;
		protected Label lblMessage;
		protected TextBox txtDescription;
		protected TextBox txtForumTitle;
		protected ValidationSummary ValidationSummary;
		protected RequiredFieldValidator valrCategory;
		protected RequiredFieldValidator valrDescription;
		protected RequiredFieldValidator valrForumTitle;

		#region "Page Events"

			private void Page_Load(object sender, System.EventArgs e)
			{
				// Put user code to initialize the page here
				if (!Page.IsPostBack)
				{
					// Attributes are kept in view state, so adding the client handler only on
					// first load still applies after postbacks.
					txtDescription.Attributes.Add("onChange","javascript: return validateDescription();");
					//Calling Function to Populate Categories
					BindCategories();
					// Must run after BindCategories, because it selects the post's category by
					// value among the bound items.
					GetForumData();
				}
			}

			/// <summary>
			/// Page.IsValid reruns the required-field validators on the server, so nothing is saved
			/// when any of them fails.
			/// </summary>
			private void ibtnEdit_Click(object sender, ImageClickEventArgs e)
			{
				if(Page.IsValid)
				{
					// The query string must carry a numeric intforumid; int.Parse throws
					// otherwise. A return of zero from ForumPostUpdate counts as success.
					clsForum objForum =new clsForum();
					//Forum Post ID to update
					objForum.IntForumPostId =int.Parse(Request.QueryString["intforumid"]);
					objForum.IntCatId = int.Parse(ddlCategory.SelectedValue);
					objForum.VcPostTitle=txtForumTitle.Text.Trim();
					objForum.VcPostDesc=txtDescription.Text.Trim();
				
					//Updation of Forum Post
					if (objForum.ForumPostUpdate()==0)
					{
						// Closed before the redirect, since Response.Redirect ends the request and
						// later lines would not run.
						objForum.dbclose();	
						objForum=null;
						//To Display Records Updated Message
						Session["type"]="E";
						Response.Redirect("forum_moderation.aspx?nav=FMS");
					}
					else
					{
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
		
		

			private void InitializeComponent()
			{    
				this.ibtnEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnEdit_Click);
				this.Load += new System.EventHandler(this.Page_Load);
		
			}
		#endregion

		#region "Bind Functions"
		
		private void BindCategories()
		{
			clsForum objForum=new clsForum();	

			//To Execute ForumCategoryList Procedure
			ddlCategory.DataSource = objForum.ForumCategoryList();
	
			//To Populate Forum Category in Drop Down List
			ddlCategory.DataBind();
			objForum.dbclose();	
			objForum=null;
			// Inserted after DataBind, which would otherwise clear it; value "0" marks that no
			// category is chosen.
			ddlCategory.Items.Insert(0,  new ListItem("Select", "0"));
		}
	

		private void GetForumData()
		{
			clsForum objForum=new clsForum();	

			//Id of Forum to be fetched
			objForum.IntForumPostId=int.Parse(Request.QueryString["intforumid"]);

			//To Execute SelectForumPost Procedure
			SqlDataReader dr=objForum.SelectForumPost();

			if(dr.Read())
			{
				// If the stored category is not in the list, FindByValue returns null, IndexOf
				// gives -1 and the selection is cleared.
				ddlCategory.SelectedIndex = ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(dr["intCatId"].ToString()));
					txtForumTitle.Text =dr["vcPostTitle"].ToString();
					txtDescription.Text=dr["vcPostDesc"].ToString();
					dr.Close();
			}
			objForum.dbclose();	
			objForum=null;
		}
		#endregion
	
	}
}
