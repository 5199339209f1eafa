namespace Classic
{
	using System;
	using System.ComponentModel;
	using System.Security.Cryptography;
	using System.Text;
	using System.Web;
	using System.Web.SessionState;

	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		// The cookies that say who the visitor is and what the visitor may do. When a page sets one of them,
		// the set is signed with a key that only the site holds (EndRequest); a request whose set does not
		// match its signature is read as signed out (BeginRequest).
		private static readonly string[] identityCookies = { "mid", "cUserType", "Username", "intPlanType", "vcUserName" };
		private static readonly byte[] signingKey = new HMACSHA256().Key;

		private static string Sign(string identity)
		{
			return Convert.ToBase64String(new HMACSHA256(signingKey).ComputeHash(Encoding.UTF8.GetBytes(identity)));
		}

		private static string Identity(HttpCookieCollection request, HttpCookieCollection response)
		{
			string identity = "";
			foreach (string name in identityCookies)
			{
				HttpCookie cookie = response != null && Array.IndexOf(response.AllKeys, name) >= 0 ? response[name] : request[name];
				identity += (cookie == null ? "" : cookie.Value) + "\n";
			}
			return identity;
		}

		public Global()
		{
			InitializeComponent();
		}	
		
		protected void Application_Start(Object sender, EventArgs e)
		{

		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{
			string identity = Identity(Request.Cookies, null);
			HttpCookie signature = Request.Cookies["idSign"];
			if (identity.Trim('\n').Length > 0 && (signature == null || signature.Value != Sign(identity)))
				foreach (string name in identityCookies)
					Request.Cookies.Remove(name);
		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{
			foreach (string name in identityCookies)
				if (Array.IndexOf(Response.Cookies.AllKeys, name) >= 0)
				{
					Response.Cookies["idSign"].Value = Sign(Identity(Request.Cookies, Response.Cookies));
					break;
				}
		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
