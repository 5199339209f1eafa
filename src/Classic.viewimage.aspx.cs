using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Classic
{
	public partial class viewimage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblImage;
		protected System.Web.UI.WebControls.Image imgView;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Fills the page only on the first request. A postback does not reread the cookie.
			if (this.Page.IsPostBack == false)
			{
				// Without the vcImage cookie, both the label and the image are left unset.
				if (Request.Cookies["vcImage"] != null)
				{
					lblImage.Text = HttpUtility.HtmlEncode(Request.Cookies["vcImage"].Value);
					// "c" joins CommunityPath and "b" joins BusinessPath to the cookie value, so
					// "a.jpg" becomes "<path>/a.jpg". With any other type, only the label is
					// filled.
					if (Request.QueryString["type"] == "c")
						imgView.ImageUrl = "~/" + System.Configuration.ConfigurationSettings.AppSettings["CommunityPath"] + "/" + Request.Cookies["vcImage"].Value;
					if (Request.QueryString["type"] == "b")
						imgView.ImageUrl = "~/" + System.Configuration.ConfigurationSettings.AppSettings["BusinessPath"] + "/" + Request.Cookies["vcImage"].Value;

				}
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		public viewimage()
		{
		}
	}
}
