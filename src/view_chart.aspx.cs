namespace Classic
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Page with no server-side behavior beyond hooking Load.
	/// </summary>
	public class view_chart : System.Web.UI.Page
	{

		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		/// <summary>
		/// Intentionally empty; the markup renders everything.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}

	}
}
