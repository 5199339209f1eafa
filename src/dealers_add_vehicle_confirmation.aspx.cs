namespace Classic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for dealers_add_vehicle_confirmation.
	/// </summary>
	public partial class dealers_add_vehicle_confirmation : System.Web.UI.Page
	{
		protected rightbannerad Rightbannerad1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Tells the right banner ad control which page hosts it, using this page's file name.
			Rightbannerad1.VcPage="dealers_add_vehicle_confirmation.aspx";
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// page raises its Init and Load events.
		/// </summary>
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
