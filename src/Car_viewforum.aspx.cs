/*
 * Lists the topics of the forum named by the forumid query value and lets a visitor start a new
 * topic. On first load, Page_Load calls BindDataTodgForum. That method fills a clsForum with the
 * forum id and a year, month and type filter, binds the grid, and shows a status label instead of
 * the grid when no rows come back. The new-topic button sends signed-in users to the new-topic
 * page and everyone else to the members page.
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
	/// Summary description for car_viewforum.
	/// </summary>
	public class car_viewforum : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgForum;
		protected System.Web.UI.WebControls.ImageButton ibtnNewTopic;
		protected System.Web.UI.WebControls.Label lblStatusMessage;


		private void BindDataTodgForum()
		{
			clsForum clsDAForum = new clsForum();
			// int.Parse throws when forumid is missing or not numeric, and nothing here catches
			// it.
			clsDAForum.IntForumPostId = int.Parse(Request.QueryString["forumid"]); 
			clsDAForum.IntYear = DateTime.Now.Date.Year;
			clsDAForum.IntMonth = 0;
			clsDAForum.IntType = 1;

			// Only the presence of arch matters, not its value. It switches to type -1 with the
			// year and month taken from intYear and intMonth, and both of those must then parse as
			// integers.
			if (Request.QueryString["arch"] != null)
			{
				clsDAForum.IntYear = int.Parse(Request.QueryString["intYear"]); 
				clsDAForum.IntMonth = int.Parse(Request.QueryString["intMonth"]); 
				clsDAForum.IntType = -1;
			}

			dgForum.DataSource = clsDAForum.SelectForumTopicsByForumPostId();
			dgForum.DataBind();

			// dbclose comes only after DataBind has pulled the rows into the grid.
			clsDAForum.dbclose();
			clsDAForum = null;
			
			// An empty result hides the grid and shows lblStatusMessage; any rows reverse that.
			if (dgForum.Items.Count == 0)
			{
				lblStatusMessage.Visible = true;
				dgForum.Visible = false;
			}
			else
			{
				lblStatusMessage.Visible = false;
				dgForum.Visible = true;
			}

		}

		private void ibtnNewTopic_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// forumid is passed through unchanged; unauthenticated users get the new-topic URL as
			// the returnUrl value on members.aspx.
			if (User.Identity.IsAuthenticated)
				Response.Redirect("car_newtopic.aspx?forumid=" + Request.QueryString["forumid"]);
			else
				Response.Redirect("members.aspx?returnUrl=car_newtopic.aspx?forumid=" + Request.QueryString["forumid"]);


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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The grid binds only on the first request, so a button postback does not query again.
			if (!IsPostBack)
				BindDataTodgForum();

		}
	}
}
