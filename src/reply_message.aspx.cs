using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;

namespace Classic
{
	public class members_reply_message : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblTo;
		protected System.Web.UI.WebControls.Label lblToId;
		protected System.Web.UI.WebControls.Label lblToEmail;
		protected System.Web.UI.WebControls.TextBox txtSubject;
		protected System.Web.UI.WebControls.TextBox txtMessage;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlSubject;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlYName;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtYourName;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack && Request.QueryString["msgid"]!=null)
			{
				clsMember obj = new clsMember();
				obj.IntMessageId=Convert.ToInt32(Request.QueryString["msgid"]);
				SqlDataReader reader = obj.GetMessageDetails();
				while(reader.Read())
				{
					// Only the member the message was sent to may read and answer it.
					if(Request.Cookies["mid"] == null || reader["intToId"].ToString() != Request.Cookies["mid"].Value)
					{
						reader.Close();
						obj.dbclose();
						Response.Redirect("thankyou.aspx?type=ua");
						return;
					}
					if(reader["vcUsername"] != System.DBNull.Value )
						lblTo.Text = reader["vcUsername"].ToString();
					if(reader["intFromId"] != System.DBNull.Value )
						lblToId.Text = reader["intFromId"].ToString();
					if(reader["vcSubject"] != System.DBNull.Value )
						txtSubject.Text ="Re:" + reader["vcSubject"].ToString();
					if(reader["vcEmail"] != System.DBNull.Value )
						lblToEmail.Text = reader["vcEmail"].ToString();	
					if(reader["intAdTitle"] != System.DBNull.Value )
						this.ViewState["AdId"]=Convert.ToInt32(reader["intAdTitle"].ToString());
				}
				reader.Close();
				obj.dbclose();
				obj =null;
			}//if
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				clsMember obj = new clsMember();
				obj.IntFromId = Convert.ToInt32(Request.Cookies["mid"].Value);
				obj.IntToId = Convert.ToInt32(lblToId.Text);

				string t = txtSubject.Text;
				string[] arr; 
				arr=t.Split(':');
				try
				{						
					obj.VcSubject = arr[1].ToString();
				}
				catch(Exception)
				{
					obj.VcSubject = txtSubject.Text;
				}
				obj.VcMessage = parsetext(txtMessage.Text, false);
				// A message about no ad has no AdId: Convert gives 0 for it (no ad) instead of throwing.
				obj.IntMyid=Convert.ToInt32(this.ViewState["AdId"]);
				this.ViewState["AdId"]=null;
				if(obj.MembersMessagesInsert()==0)
				{
					//send email
					try
					{
						string strSubject ="";
						strSubject="New message in your message center of HeritageCarClub.example";
						string strBody ="";
						strBody= "<html><head><title>www.heritagecarclub.example</title></head><body>";
						strBody+= "<BR>Hello <b>" + lblTo.Text +",</b>" + 
							"<BR><p>     You have a new message in your Message Center at www.heritagecarclub.example <br>"+
							"Please <a href='" + System.Configuration.ConfigurationSettings.AppSettings["url"].ToString() +"'>click here</a>" +
							" to visit your community and log on to your Member Console to view your message."+
							"<br>-Regards.<br>Your Member Relations Team at the Heritage Car Club."+
							"<BR><BR></body></html>";
						clsGeneral bal = new clsGeneral();
						if(bal.SendMail(System.Configuration.ConfigurationSettings.AppSettings["AdminEmail"].ToString(),lblToEmail.Text.Trim(),strSubject,strBody)==0)
							Response.Redirect("thankyou.aspx?type=mmsgr", false);
						else
							lblMessage.Text = bal.VcErrorMsg;  
						bal = null;
					}
					catch(Exception er)
					{
						lblMessage.Text = er.Message;
					}
				}
				else
					lblMessage.Text = obj.VcErrorMsg;
				obj.dbclose();
				obj =null;
				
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

		public static string parsetext(string text, bool allow)
		{
			//This is the StringBuilder that will be returned
			StringBuilder build = new StringBuilder(text);

			//Replace double spaces with a nonBreaking Space - 
			//this is to preserve user spacing
			build.Replace("  ","&nbsp;");

			//If allow is false, then don't allow HTML, and parse all tags
			if(allow == false)
			{
				build.Replace("<","&lt;");
				build.Replace(">","&gt;");
				build.Replace("\"","&quot;");
			}

			//Next, we need to create space for the line breaks that need to be
			//added. We do that with a stringreader and a stringwriter that
			//moves the string from the stringbuilder to the stringwriter,
			//adding <br> as it goes.
			StringReader read = new StringReader(build.ToString());
			StringWriter write = new StringWriter();
			
			while(read.Peek() > -1)
			{
				write.Write(read.ReadLine() + "<br>");
			}

			//we then return the stringwriter as a string back to the
			//StringBuilder
			return write.GetStringBuilder().ToString();
		}
	}//main class
}//end of namespace
