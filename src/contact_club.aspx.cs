/*
 * Lets a visitor send an email to the club named by the "clid" query value. On first load,
 * Page_Load looks the club up through clsClubCategory and puts its name and email into labels,
 * which ibtnSubmit_Click reads on the postback. On submit, the sender's address is fetched for the
 * member id in the "mid" cookie. An HTML body is built from the typed name and message, and
 * clsGeneral.SendMail sends it from that address to the club's.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
namespace Classic
{
	/// <summary>
	/// Summary description for contact_club.
	/// </summary>
	public class contact_club : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		/// <summary>
		/// Filled only at submit time from the member record, and used both as the From address and
		/// in the body.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblFromEmail;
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
			try
			{
				clsMember objMember=new clsMember();
				SqlDataReader dr;

				

				try
				{
					// If the cookie parse or the lookup throws, the inner catch shows the error
					// and the mail below is still attempted with whatever lblFromEmail holds.
					objMember.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
					dr=objMember.GetMemberDetails();

					// If several rows come back, the last non-null email wins.
					while(dr.Read())
					{
						if(dr["vcMEmail"]!=System.DBNull.Value)
							lblFromEmail.Text=dr["vcMEmail"].ToString();
					}
					dr.Close();
					objMember.dbclose();
					objMember=null;
				}
				catch(Exception ex)
				{
					lblMessage.Text=ex.Message;
				}
				
				string strMsg="";
				strMsg=strMsg+"<html><head><title>www.ObroTix.com</title></head><body><BR>Member Details<BR><BR>";
				strMsg=strMsg+"Name: "+txtFName.Text+"<BR>";
				strMsg=strMsg+"Email: - "+lblFromEmail.Text+"<BR>";
				strMsg=strMsg+"<BR><BR>Email regarding: - "+lblName.Text+"<BR><BR>Message: "+txtMessage.Text+"</body></html>";
				
				clsGeneral objGeneral=new clsGeneral();

				// A return value of 0 redirects to the thank-you page; any other value keeps the
				// user here with VcErrorMsg.
				if(objGeneral.SendMail(lblFromEmail.Text.Trim(), lblToEmail.Text.Trim(), 
					txtSubject.Text.Trim(), strMsg)==0)
					Response.Redirect("thankyou.aspx?type=ccl");
				else
					lblMessage.Text=objGeneral.VcErrorMsg;
				objGeneral=null;
			}
			catch (Exception ex)
			{
				lblMessage.Text=ex.Message;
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
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
				// Without clid the labels stay empty, so a later submit has no recipient address.
				if(Request.QueryString["clid"]!=null)
				{
					clsClubCategory objClubCategory=new clsClubCategory();
					objClubCategory.IntClub=Convert.ToInt32(Request.QueryString["clid"]);
					lblToId.Text=Request.QueryString["clid"].ToString();
					
					// When the reader has no rows, the club object's VcErrorMsg is shown instead
					// of club details.
					SqlDataReader dr= objClubCategory.GetClubDetails();
					if(dr.HasRows)
					{
						while(dr.Read())
						{
							if(dr["vcClub"]!=System.DBNull.Value)
								lblName.Text=dr["vcClub"].ToString();
							if(dr["vcEmail"]!=System.DBNull.Value)
								lblToEmail.Text=dr["vcEmail"].ToString();
						}
						dr.Close();
					}
					else
						lblMessage.Text=objClubCategory.VcErrorMsg;

					
					objClubCategory.dbclose();
					objClubCategory=null;
				}
				
				
			}
		}
	}
}
