using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;

namespace Classic 
{
    public partial class members_registration_confirmation : System.Web.UI.Page 
    {
				
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Runs InitializeComponent before base.OnInit raises Init, so Page_Load is attached before
		/// Load fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}

    }
}
