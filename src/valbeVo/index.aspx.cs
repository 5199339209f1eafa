namespace Classic.valbeVo
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for index.
	/// </summary>
	public class index : System.Web.UI.Page
	{
		/// <summary>
		/// Nothing runs on load; the page serves only its markup.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
		}

		#region Web Form Designer generated code
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	
		#endregion

		#region "OnInitialise"
		//Raise the OnInit event
		//------------------------
		//	The OnInit event is raised after the page controls have
		//	been initialised. This is the event that you should use for
		//	any last chance event handler coding.
		//
		//	CODEGEN: This method call is required by the ASP.NET
		//	Web Form Designer and should not be deleted or moved
		//-----------------------------------------------------------------------

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Handlers are wired before base.OnInit so that Load is hooked when it fires.
			base.OnInit(e);
		}
		#endregion
	}
}
