/*
 * Shows the replies of the topic named by the topicid query value and counts the visit. On first
 * load with a topicid, Page_Load asks clsForum to increment the view count, skipping that step
 * when the referer contains "thankyou.aspx", and then binds the replies grid. The two buttons send
 * signed-in users to the new-topic or post-reply pages and others to members.aspx.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Summary description for car_viewtopic.
	/// </summary>
	public class car_viewtopic : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgForumTopic;
		protected System.Web.UI.WebControls.ImageButton ibtnNewTopic;
		protected System.Web.UI.WebControls.ImageButton ibtnPostReply;
		protected System.Web.UI.WebControls.Label lblMessage;


		private void BindDataTodgForumTopic()
		{
			clsForum clsDAForum = new clsForum();
			// int.Parse throws when topicid is not numeric.
			clsDAForum.IntForumTopicId = int.Parse(Request.QueryString["topicid"]); 

			dgForumTopic.DataSource = clsDAForum.SelectForumRepliesByForumTopicId();
			dgForumTopic.DataBind();


			clsDAForum.dbclose();
			clsDAForum = null;

		}

		private void ibtnNewTopic_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (User.Identity.IsAuthenticated)
				Response.Redirect("car_newtopic.aspx?forumid=" + Request.QueryString["forumid"]);
			else
				Response.Redirect("members.aspx?returnUrl=car_newtopic.aspx?forumid=" + Request.QueryString["forumid"]);
		}

		private void ibtnPostReply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (User.Identity.IsAuthenticated)
				Response.Redirect("car_postreply.aspx?forumid=" + Request.QueryString["forumid"] + "&topicid=" + Request.QueryString["topicid"]);
			else
			{
				// The returnUrl below carries only forumid, so topicid is kept in session for the
				// post-reply step.
				Session["topicid"] = Request.QueryString["topicid"];
				Response.Redirect("members.aspx?returnUrl=car_postreply.aspx?forumid=" + Request.QueryString["forumid"]);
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
			this.ibtnNewTopic.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnNewTopic_Click);
			this.ibtnPostReply.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnPostReply_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// Without topicid nothing is counted or bound, so the grid stays empty.
				if (Request.QueryString["topicid"] != null)
				{
					// Convert.ToString turns a missing referer into an empty string, so ToLower
					// does not throw. A referer containing "thankyou.aspx" in any letter case
					// skips the increment.
					if (Convert.ToString((object) Request.ServerVariables["HTTP_REFERER"]).ToLower().IndexOf("thankyou.aspx") == -1)
					{
						clsForum clsDAForum = new clsForum();
						clsDAForum.IntForumTopicId = int.Parse(Request.QueryString["topicid"]);

						// A return of 0 just closes the connection; any other value shows
						// clsForum's VcErrorMsg in lblMessage before closing.
						if (clsDAForum.IncrementForumTopicViewsCount() == 0)
						{
							clsDAForum.dbclose();
							clsDAForum = null;
						}
						else
						{
							lblMessage.Text = clsDAForum.VcErrorMsg;
							clsDAForum.dbclose();
							clsDAForum = null;

						}
					}

					// The grid binds whether or not the count increment succeeded.
					BindDataTodgForumTopic();
				}

			}

		}
	}
}
