/*
 * Signs a user out on the first request to the page. It records the end of the activity log entry
 * for this IP and session, empties the login cookies and ends forms authentication. It then
 * redirects to a page chosen by the user type read from the cookie before the cookies were
 * cleared.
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
	public class logout : System.Web.UI.Page
	{
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
			//start : update record for activity log
				clsMember objMem=new clsMember();
				objMem.VcIP                         = Request.ServerVariables ["REMOTE_ADDR"];
				objMem.VcSession                    = Session.SessionID.ToString(); 
				objMem.memberLogUpdate();			
			//end : update record for activity log

				HttpCookie userTypeCookie = Request.Cookies["cUserType"];
				// The user type is read before the cookies are cleared, because the redirect
				// target depends on it; a missing cookie gives null.
				string utype	=	userTypeCookie != null ? userTypeCookie.Value : null;	
				Response.Cookies.Clear();	 // Destroy cookies
				Response.Expires=0;			
				// Setting each named cookie to a null value sends it back empty, overwriting the
				// stored login value in the browser.
				Response.Cookies["mid"].Value=null;
				Response.Cookies["cUserType"].Value=null;
				Response.Cookies["Username"].Value=null;
				Response.Cookies["intPlanType"].Value=null;
				System.Web.Security.FormsAuthentication.SignOut();
				// The session is not abandoned, so msg stays readable by later requests in this
				// session.
				Session["msg"]="SignOut";
				Session["hvtSubscribed"]=null;
				// A null or unlisted type matches no case and ends at thankyou.aspx?type=exp
				// below.
				switch(utype)
				{
						case "member":
							Response.Redirect("members.aspx");
							return;
						case "dealer":
							Response.Redirect("dealers.aspx");
							return;
						case "forumuser": 						
							Response.Redirect("forum_login.aspx"); 	
							break;
				}

				if(utype == "forumuser")				
				Response.Redirect("forum_login.aspx");
				else
				Response.Redirect("thankyou.aspx?type=exp");
				
			}
		}
	}
}
