/*
 * Lets a logged-in member reply to a message they received. On first load the page looks up the
 * message whose id is in the query string. It redirects away unless the "mid" cookie matches the
 * message's recipient. Otherwise it fills the form with the sender's name and id, the row's email,
 * a "Re:" subject and the ad id, which is kept in view state. On submit it stores a reply from the
 * cookie member to that sender, with the body encoded by parsetext, emails a notice to the stored
 * address, and then either redirects to a thank-you page or shows an error in lblMessage.
 */
namespace Classic
{
	using System;
	using System.Configuration;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Web.Services;

	/// <summary>
	/// Summary description for dealers_reply_message.
	/// </summary>
	public class dealers_reply_message : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlYName;
		protected System.Web.UI.WebControls.TextBox txtYourName;
		protected System.Web.UI.WebControls.TextBox txtSubject;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlSubject;
		protected System.Web.UI.WebControls.TextBox txtMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMessage;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.Label lblTo;
		/// <summary>
		/// These labels carry state across the postback: lblToId holds the id the reply is
		/// addressed to, and lblToEmail holds the address that gets the notice mail.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblToId;
		protected System.Web.UI.WebControls.Label lblToEmail;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Filling the form only on the first request keeps a postback from overwriting the
			// subject the user edited.
			if(!Page.IsPostBack)
			{
				if(Request.QueryString["msgid"] != null)
				{
					clsMember objMember = new clsMember();
					objMember.IntMessageId = Convert.ToInt32(Request.QueryString["msgid"]);
					SqlDataReader objReader = objMember.GetMessageDetails();
					while(objReader.Read())
					{
						// Only the member the message was sent to may read and answer it.
						if(Request.Cookies["mid"] == null || objReader["intToId"].ToString() != Request.Cookies["mid"].Value)
						{
							// The reader and connection are closed first because
							// Response.Redirect(url) ends the request, so the cleanup after the
							// loop would not run.
							objReader.Close();
							objMember.dbclose();
							Response.Redirect("thankyou.aspx?type=ua");
							return;
						}
						if(objReader["vcUsername"] != System.DBNull.Value)
							lblTo.Text = objReader["vcUsername"].ToString();
						if(objReader["intFromId"] != System.DBNull.Value)
							lblToId.Text = objReader["intFromId"].ToString();
						if(objReader["vcSubject"] != System.DBNull.Value)
							txtSubject.Text = "Re:"+objReader["vcSubject"].ToString();
						if(objReader["vcEmail"] != System.DBNull.Value)
							lblToEmail.Text = objReader["vcEmail"].ToString();
						if(objReader["intAdTitle"] != System.DBNull.Value)
							ViewState["AdId"] = Convert.ToInt32(objReader["intAdTitle"].ToString());
					}
					objReader.Close();
					objMember.dbclose();
					objMember = null;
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
			this.ibtnSubmit.Click+=new ImageClickEventHandler(ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				clsMember objMember = new clsMember();
				objMember.IntFromId = Convert.ToInt32(Request.Cookies["mid"].Value);
				objMember.IntToId = Convert.ToInt32(lblToId.Text);
				String str= txtSubject.Text;
				// The split yields at most two parts, at the first colon: "Re:Old: part" gives
				// "Re" and "Old: part", so "Old: part" is stored. With no colon there is only one
				// part, index 1 throws, and the catch keeps the whole text.
				string[] arrayClassicCars=str.Split(new char[] {':'}, 2);

				try
				{
					objMember.VcSubject = arrayClassicCars[1].ToString();
				}
				catch(Exception)
				{
					objMember.VcSubject = txtSubject.Text;
				}
				objMember.VcMessage = parsetext(txtMessage.Text,false);
				// Convert.ToInt32 of a null object gives 0, so a message with no ad id is stored
				// with 0.
				objMember.IntMyid =Convert.ToInt32(ViewState["AdId"]);
				ViewState["AdId"]=null;
				int intResult = objMember.MembersMessagesInsert();
				// A result of zero means the insert succeeded; any other value shows the member
				// class's error text instead of sending mail.
				if(intResult == 0)
				{
					try
					{
						string strSubject;
						strSubject="";
						strSubject = "New message in your message center of ObroTix.com";
						string strMessage;
						strMessage="";
						strMessage = "<html><head><title>www.ObroTix.com</title></head><body>";

						strMessage = strMessage + "<BR>Hello <b>" + lblTo.Text + ",</b><BR><p>     You have a new message in your Message Center at www.ObroTix.com <br>Please <a href='" + ConfigurationSettings.AppSettings["url"].ToString() + "'>click here</a> to visit your community and log on to your Member Console to view your message.<br>-Regards.<br>Your Member Relations Team at the ObroTix." ;
						strMessage = strMessage + "<BR><BR></body></html>";						
						clsGeneral clsG = new clsGeneral();
						int iResult =clsG.SendMail(ConfigurationSettings.AppSettings["AdminEmail"].ToString(),lblToEmail.Text.Trim(),strSubject,strMessage);
						// Passing false stops the redirect from ending the response, so the
						// cleanup at the end of the handler still runs.
						if(iResult == 0 )
							Response.Redirect("thankyou.aspx?type=dmsgr", false);
						else
							lblMessage.Text = clsG.VcErrorMsg;
						clsG = null;

					}
					catch(Exception ex)
					{
						lblMessage.Text=ex.Message ;
					}
				}
				else
					lblMessage.Text = objMember.VcErrorMsg;
				objMember.dbclose();
				objMember = null;
			}
		}
		/// <summary>
		/// Encodes text for HTML display. For example, "a  b&lt;c&gt;" becomes
		/// "a&amp;nbsp;b&amp;lt;c&amp;gt;&lt;br&gt;". Double spaces are replaced in pairs, so three
		/// spaces become "&amp;nbsp; ". When allow is true, angle brackets and quotes pass through
		/// unchanged. An empty string returns empty.
		/// </summary>
		public static string parsetext(string text, bool allow)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(text);
			sb.Replace("  ", "&nbsp;");
			// We don't want users to be able to enter HTML, 
			// so replace <,> and " with their character reference codes
			if (!allow)
			{
				sb.Replace("<", "&lt;");
				sb.Replace(">", "&gt;");
				sb.Replace("\"", "&quot;");
			}
			System.IO.StringReader reader = new System.IO.StringReader(sb.ToString());
			System.IO.StringWriter writer = new System.IO.StringWriter();
			// ReadLine splits on \r\n, \n or \r, and every line gets "<br>" added, including the
			// last one.
			while (reader.Peek() > -1)
			{
				writer.Write(reader.ReadLine() + "<br>");
			}
			return writer.GetStringBuilder().ToString();
		}
}
}
