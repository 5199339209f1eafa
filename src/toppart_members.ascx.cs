namespace Classic 
{
	using System;

	/// <summary>
	///		Summary description for toppart_members.
	/// </summary>
	public class toppart_members : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel pnlProfile;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here

			if(!this.Page.IsPostBack)
			if(Request.QueryString["type"]!= null)
			{
				if(Request.QueryString["type"] == "nav")
					pnlProfile.Visible = true;
			}
			else
				pnlProfile.Visible = false;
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
