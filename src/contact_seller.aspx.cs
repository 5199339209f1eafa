/*
 * Lets a logged-in member leave a message for another member, who is either the owner of the ad in
 * "aid" or the profile in "prfid". Page_Load fills the recipient's name, member id and email into
 * labels on first load, and the submit handler reads them back on postback. On submit, the message
 * is stored through clsMember.MembersMessagesInsert. Only after that succeeds is a notice sent
 * from the AdminEmail setting to the recipient, linking to the ad, followed by a redirect to the
 * thank-you page. The typed text passes through parsetext before it is stored.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using System.IO;
namespace Classic
{
	/// <summary>
	/// Summary description for contact_seller.
	/// </summary>
	public class contact_seller : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblToEmail;
		protected System.Web.UI.WebControls.Label lblToId;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlFName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlSubject;
		protected System.Web.UI.WebControls.TextBox txtFName;
		protected System.Web.UI.WebControls.TextBox txtMessage;
		protected System.Web.UI.WebControls.TextBox txtSubject;
		protected System.Web.UI.WebControls.ValidationSummary Validationsummary2;
	

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//Update insert recode
			//If save message successfully then send email else display error

			if(Page.IsValid)
			{
				// An empty recipient id means neither query value produced a member, so the user
				// is sent to members.aspx instead.
				if(lblToId.Text.Length>0)
				{
					clsMember objMember=new clsMember();
					// The sender comes from the "mid" cookie and the recipient from the label
					// filled in Page_Load.
					objMember.IntFromId=Convert.ToInt32(Request.Cookies["mid"].Value);
					objMember.IntToId=Convert.ToInt32(lblToId.Text);
					objMember.VcSubject=txtSubject.Text;
					// Convert.ToInt32 of a null string yields 0, so a profile message without
					// "aid" is stored with ad id 0.
					objMember.IntMyid=Convert.ToInt32(Request.QueryString["aid"]);
					// Passing false escapes markup, so the stored text shows as typed, with line
					// breaks turned into <br>.
					objMember.VcMessage=parsetext(txtMessage.Text,false);
					if(objMember.MembersMessagesInsert()==0)
					{
						Session["ToID"]=null;
						try
						{

							//Send email notification to user
							string subject="";
							// Without "aid" the subject ends in "Ad ID: " with nothing after it.
							subject="New message in your message center of ObroTix.com  Ad ID: "+Request.QueryString["aid"];
							string strMsg="";
							strMsg="<html><head><title>www.ObroTix.com</title></head><body>";
							strMsg=strMsg+"<BR>Hello <b>"+lblName.Text+",</b><BR>";
							// The "url" setting is joined directly to the page name, so it must
							// end with a slash to form a valid link.
							strMsg=strMsg+"<p>     You have a new message in your Message Center at www.ObroTix.com  for <a href='"+
								ConfigurationSettings.AppSettings["url"].ToString()+"search_results_details.aspx?type=cnt&aid="+Request.QueryString["aid"]+"'>Ad ID: "+
								Request.QueryString["aid"]+"</a>"+
								"<br>"+
								"Please <a href='"+
								ConfigurationSettings.AppSettings["url"].ToString()+"'>click here</a> to visit your community and log on to your Member Console to view your message.<br>-Regards.<br> Your Member Relations Team at the ObroTix.<BR><BR></body></html>";
							clsGeneral objGeneral=new clsGeneral();

							// The mail comes from the admin address, not the sender; the message
							// itself stays in the message center.
							if(objGeneral.SendMail(ConfigurationSettings.AppSettings["AdminEmail"].ToString(), lblToEmail.Text.Trim(), 
								subject, strMsg)==0)
							{
								if(Request.QueryString["aid"]!=null)
									Response.Redirect("thankyou.aspx?type=csc&aid="+Request.QueryString["aid"].ToString());
								else
									Response.Redirect("thankyou.aspx?type=csc");
							}
							else
								lblMessage.Text=objGeneral.VcErrorMsg;
							objGeneral=null;

						}

						catch(Exception ex)
						{
							// By this point the message is already stored, so a mail failure only
							// shows the error and does not undo the insert.
							lblMessage.Text=ex.Message;
						}

					}
					else
						lblMessage.Text=objMember.VcErrorMsg;

					objMember.dbclose();
					objMember=null;
				}
				else
					Response.Redirect("members.aspx");
			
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
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			//fill to name and email 
			//ad id is required
			if(!Page.IsPostBack)
			{
				
				if(Request.QueryString["aid"]!=null)
				{
					clsAdTitle objAdTitle=new clsAdTitle();
					objAdTitle.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"].ToString());
					SqlDataReader dr=objAdTitle.AdTitleSelectDifByAdId();
					while(dr.Read())
					{
						if(dr["vcUserName"]!=System.DBNull.Value)
							lblName.Text=dr["vcUserName"].ToString();
						if(dr["intMemberId"]!=System.DBNull.Value)
							lblToId.Text=dr["intMemberId"].ToString();
						if(dr["vcMEmail"]!=System.DBNull.Value)
							lblToEmail.Text=(string) dr["vcMEmail"];

					}
					dr.Close();
					objAdTitle.dbclose();
					objAdTitle=null;
				}
				// If both "aid" and "prfid" are present, this block runs second and overwrites the
				// recipient labels.
				if(Request.QueryString["prfid"]!=null)
				{
					clsMember objMember=new clsMember();
					objMember.IntMemberId=Convert.ToInt32(Request.QueryString["prfid"]);
					// The id is set before the lookup, so it is kept even when no member row is
					// found.
					lblToId.Text=Request.QueryString["prfid"].ToString();
					SqlDataReader dr= objMember.GetMemberDetails();
					if(dr.HasRows)
					{
						while(dr.Read())
						{
							if(dr["vcUsername"]!=System.DBNull.Value)
								lblName.Text=(string)dr["vcUsername"].ToString();
							if(dr["vcMEmail"]!=System.DBNull.Value)
								lblToEmail.Text=dr["vcMEmail"].ToString();
						}
						dr.Close();
					}
					else
						lblMessage.Text=objMember.VcErrorMsg;


					objMember.dbclose();
					objMember=null;
				}
			}
		}
		
		/// <summary>
		/// Turns plain text into HTML for display. Worked example with allow false: "a  &lt;b&gt;"
		/// + newline + "c" becomes "a&amp;nbsp;&amp;lt;b&amp;gt;&lt;br&gt;c&lt;br&gt;". An empty
		/// string returns "".
		/// </summary>
		public static string parsetext(string text, bool allow)
		{    // add markup
			StringBuilder textdis = new StringBuilder(text);
			// Pairs of spaces are replaced left to right, so three spaces become "&nbsp; ".
			textdis.Replace("  ", "&nbsp;");

			if (allow == false)
			{  // replace literal markup characters
				textdis.Replace("<", "&lt;");
				textdis.Replace(">", "&gt;");
				textdis.Replace("\"", "&quot;");
			}
			StringReader sr = new StringReader(textdis.ToString());
			StringWriter sw = new StringWriter();
			// Every line, the last included, gets a trailing <br>. ReadLine also splits on
			// carriage-return line feeds.
			while (sr.Peek() > -1)
				sw.Write(sr.ReadLine() + "<br>");
			return sw.GetStringBuilder().ToString();
		}
	}
	
}
