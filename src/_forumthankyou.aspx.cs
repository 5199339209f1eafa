/*
 * Shows a confirmation message chosen by the "type" query value, with a link back to the forum,
 * the topic or the forum home page.
 */
using System;
using System.Web.UI.WebControls;
namespace Classic
{
	/// <summary>
	/// Summary description for forumthankyou.
	/// </summary>
	public class forumthankyou : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMessage;

		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing or unrecognised type leaves lblMessage as the markup sets it.
			if(Request.QueryString["type"] != null)
			{
				if(Request.QueryString["type"]== "addforumtopic")
				{
					// The label text is rendered as HTML, so forumid is URL-encoded before it goes
					// into the href.
					lblMessage.Text="<font class='text14t'>Thank You</font> <BR><BR><font class='text11t'>You have successfully posted your topic.<BR><BR>"+
						"	<a class='linkbl1' href='car_viewforum.aspx?forumid=" + Server.UrlEncode(Request.QueryString["forumid"]) + "'>Click here</a> to continue.</font>";
				}
				else if(Request.QueryString["type"]== "postforumreply")
				{
					lblMessage.Text="<font class='text14t'>Thank You</font> <BR><BR><font class='text11t'>You have successfully posted your Reply.<BR><BR>"+
						"	<a class='linkbl1' href='car_viewtopic.aspx?forumid=" + Server.UrlEncode(Request.QueryString["forumid"]) + "&topicid=" + Server.UrlEncode(Request.QueryString["topicid"])  + "'>Click here</a> to continue.</font>";
				}
				else if(Request.QueryString["type"]== "fp")
				{
					// The message for "fp" takes no query values, unlike the two above.
					lblMessage.Text="<b>You will receive an email with your login information shortly. </b>";
					lblMessage.Text = lblMessage.Text+ "<br><br>";
					lblMessage.Text = lblMessage.Text+ "<a class='linkblackbu' href='car_forum.aspx'>Return to home page</a>";
				}
				
			}
		}
	}
}
