/*
 * Sends a visitor's HTML email to a friend, optionally with a link to a vehicle or parts listing.
 * On the first request, Page_Load builds that link from the configured base url and the aid and
 * type query values, and stores it in lblURL. On submit, ibtnSubmit_Click reads lblURL back,
 * assembles the body from the encoded form fields and passes it to clsGeneral.SendMail. OnInit
 * attaches both handlers through InitializeComponent.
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
	public class show_to_friend : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblURL;
		protected System.Web.UI.WebControls.Label lblView;
		protected System.Web.UI.WebControls.TextBox txtFromEmail;
		protected System.Web.UI.WebControls.TextBox txtFromName;
		protected System.Web.UI.WebControls.TextBox txtMessage;
		protected System.Web.UI.WebControls.TextBox txtToEmail;
		protected System.Web.UI.WebControls.TextBox txtToName;
		protected System.Web.UI.WebControls.RegularExpressionValidator valeEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator valeToEmail;
		protected System.Web.UI.WebControls.ValidationSummary valMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrFromName;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrName;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrToEmail;

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Nothing is built or sent unless every validator passed; otherwise the validation
			// summary shows the errors.
			if (Page.IsValid )
			{
				string strBody="";
				
				// Each typed field is HTML-encoded so markup a user enters appears as literal text
				// in the email instead of being rendered.
				strBody = strBody + "<html><head><title>www.vintagemotors.example</title></head>" +  
					"<body><br>"+
					HttpUtility.HtmlEncode(txtToName.Text.ToString()) + 
					"<br><br>" + 
					HttpUtility.HtmlEncode(txtMessage.Text.ToString());
				// The link section is added only when Page_Load filled lblURL, which happens only
				// for a type of v or p.
				if (lblURL.Text.Length >0)
				{
					// The href value uses attribute encoding and the visible link text uses
					// element encoding, since each is placed in a different HTML context.
					strBody = strBody +  "<br><br>Here is the link to the vehicle listing: <a href='" + HttpUtility.HtmlAttributeEncode(lblURL.Text.Trim()) + "'> " + HttpUtility.HtmlEncode(lblURL.Text.Trim()) + "</a>" ;
				}
				strBody = strBody + "<BR><BR><font class='text14t'>Enjoy!</font><BR>" + HttpUtility.HtmlEncode(this.txtFromName.Text) +" <br><font class='text11t'><br>" +
					"P.S. Otherwise feel free to check out any of their other new listings</a>!</font></body></html>";
				
				clsGeneral objGen = new clsGeneral();
				// A return of 0 redirects to the thank-you page. Any other value keeps the form
				// open and shows VcErrorMsg in lblMsg.
				if (objGen.SendMail(txtFromEmail.Text,txtToEmail.Text, "I saw a Collectible Car For Sale you might like.",strBody) == 0){
					#region "Destroy the Object"
					objGen = null;			
					#endregion
					Response.Redirect("thankyou.aspx?type=Invite");
				}
				else{
					lblMsg.Text = (objGen.VcErrorMsg);
						#region "Destroy the Object"
					objGen = null;			
					#endregion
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
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on a first request that carries both aid and type.
			if((!Page.IsPostBack ) && (Request.QueryString["aid"] !=null) && (Request.QueryString["type"] !=null)  )
			{
				lblView.Visible = true;
				lblURL.Visible = true;
				// With type=v and aid=12, the link is the url setting followed by
				// search_results_details.aspx?aid=12. aid is URL-encoded so its value cannot add
				// extra query parameters. Any other type leaves the labels visible with their text
				// unchanged.
				if (Request.QueryString["type"] == "v")
					lblURL.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("url") +  "search_results_details.aspx?aid=" + HttpUtility.UrlEncode(Request.QueryString["aid"]);
				if (Request.QueryString["type"]== "p")
					lblURL.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("url") +  "parts_details.aspx?aid=" + HttpUtility.UrlEncode(Request.QueryString["aid"]);
			}
		}
	}
}
