/*
 * Lets a signed-in member send a message to the member given by toid. Page_Load fills in the
 * recipient's name and email on first load and points the message-center link by the cUserType
 * cookie. ibtnSubmit_Click stores the message under the sender in the mid cookie, then mails a
 * notice to the recipient. The recipient's address reaches the postback only through the
 * lblToEmail label text.
 */
namespace Classic {
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Net.Mail;
	using System.IO;

	/// <summary>
	///	Summary description for send_message.
	/// </summary>
	public class send_message : System.Web.UI.Page {
		protected System.Web.UI.WebControls.Label lblTo;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtYourName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtSubject;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtMessage;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.HtmlControls.HtmlAnchor lnkMessageCenter;
		protected System.Web.UI.WebControls.ValidationSummary valMessage;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Label lblToEmail;
		protected System.Web.UI.WebControls.TextBox txtYourName;
		protected System.Web.UI.WebControls.TextBox txtSubject;
		protected System.Web.UI.WebControls.TextBox txtMessage;
	
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			if (Page.IsValid) {
				if (Request.QueryString["toid"]!=null) {
					clsMember objMessage = new clsMember();
					// The sender comes from the mid cookie, and the body is turned into HTML by
					// parsetext with markup not allowed.
					objMessage.IntFromId=Convert.ToInt32(Request.Cookies["mid"].Value);
					objMessage.IntToId=Convert.ToInt32(Request.QueryString["toid"]);
					objMessage.VcSubject=txtSubject.Text;
					objMessage.VcMessage=parsetext(txtMessage.Text,false);
					int Abc = objMessage.MembersMessagesInsert();
					// The notice mail is sent only after the message is stored, from AdminEmail to
					// the address read in Page_Load. Both aid cases lead to the same thank-you
					// page, and a failed send shows the error from clsGeneral.
					if (Abc==0) {
						Session["ToID"]=null;
						try {
						string _MsgSubject="";
						_MsgSubject="New message in your message center of ObroTix.com";
						string _Message="";
						_Message="<html><head><title>www.ObroTix.com</title></head><body>";
						_Message=_Message + "<BR>Hello <b>" + lblTo.Text + ",</b><BR><p>You have a new message in your Message Center at www.ObroTix.com <br>Please <a href='" + System.Configuration.ConfigurationSettings.AppSettings["url"].ToString() + "'>click here</a> to visit your community and log on to your Member Console to view your message.<br>-Regards.<br>Your Member Relations Team at the ObroTix.<BR><BR></body></html>";
						clsGeneral objGeneral =new clsGeneral();

						if (objGeneral.SendMail(System.Configuration.ConfigurationSettings.AppSettings["AdminEmail"].ToString(),lblToEmail.Text.Trim(),_MsgSubject,_Message) ==0) {
							if (Request.QueryString["aid"]!=null)
								Response.Redirect("thankyou.aspx?type=memailsent");
							else 
								Response.Redirect("thankyou.aspx?type=memailsent");
						}else
							lblMsg.Text=objGeneral.VcErrorMsg;							
						objGeneral = null;
						}
						catch (Exception ex) {
							lblMsg.Text=ex.Message;
						}
					} else lblMsg.Text=objMessage.VcErrorMsg;
					objMessage.dbclose();
					objMessage = null;
				} else Response.Redirect("members.aspx");
			}
		}
		private void  Page_Load(object sender, System.EventArgs e) {
			if (!(Page.IsPostBack)) {	
				// The recipient name is chosen in order: session ContactName, then the encoded nme
				// value, then the username from the member row, each overwriting the one before.
				if (Session["ContactName"]!=null)		
					lblTo.Text=Session["ContactName"].ToString();
				if (Request.QueryString["nme"]!=null)		
					lblTo.Text=HttpUtility.HtmlEncode(Request.QueryString["nme"]);
				if (Request.QueryString["toid"]!=null) {
					clsMember objMember=new clsMember();
					objMember.IntMemberId=Convert.ToInt32(Request.QueryString["toid"]);
					SqlDataReader dr=objMember.GetMemberDetails();
					if (dr.HasRows) {
	   					while (dr.Read()) {
							if (dr["vcUsername"]!=System.DBNull.Value)
								lblTo.Text=dr["vcUsername"].ToString();
							if (dr["vcMEmail"]!=System.DBNull.Value)
								lblToEmail.Text=dr["vcMEmail"].ToString();
						}
						dr.Close();
					} else
						lblMsg.Text=objMember.VcErrorMsg;
					objMember.dbclose();
					objMember=null;
				}
			}
			// The message-center link depends on the cUserType cookie being member or dealer. Any
			// other value leaves the link as set in the markup.
			if (Request.Cookies["mid"]!=null && Request.Cookies["mid"].Value.Trim()!="") {
				if (Request.Cookies["cUserType"].Value=="member")
					lnkMessageCenter.HRef="members_my_messagecenter.aspx";
				if (Request.Cookies["cUserType"].Value=="dealer")
					lnkMessageCenter.HRef="dealers_my_messagecenter.aspx";
			}			
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e) {
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{    
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		/// <summary>
		/// Builds HTML from plain text. Each pair of spaces becomes one &amp;nbsp;, and with allow
		/// false the characters &lt;, &gt; and the double quote are encoded. Every line then gets a
		/// trailing &lt;br&gt;. For example, "a  b", a newline, then "&lt;c&gt;" gives
		/// "a&amp;nbsp;b&lt;br&gt;&amp;lt;c&amp;gt;&lt;br&gt;", and empty input returns an empty
		/// string.
		/// </summary>
		public static string parsetext(string text,bool allow) 
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder(text);
			str.Replace("  ","&nbsp;");
			if(allow==false) 
			{
				str.Replace("<","&lt;");
				str.Replace(">","&gt;");
				str.Replace("\"","&quot;");
			}
			StringReader tr = new StringReader(str.ToString());
			StringWriter sw=new StringWriter();
        
			while(tr.Peek() > -1) 
			{
				sw.Write(tr.ReadLine()+"<br>");
			}
			return sw.GetStringBuilder().ToString();
		}

		
	}
}
