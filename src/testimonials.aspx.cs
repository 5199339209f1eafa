using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for testimonials.
	/// </summary>
	public class testimonials : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgTestimonials;
		protected System.Web.UI.WebControls.Label lblMessage;
		/// <summary>
		/// The DataGrid does not page on its own. The new index must be set before rebinding, which
		/// fetches the testimonials again.
		/// </summary>
		private void dgTestimonials_PageChaged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgTestimonials.CurrentPageIndex = e.NewPageIndex;
			this.GetTestimonials();
		}
		
		/// <summary>
		/// Resets the message and visibility on every bind, so a grid hidden by an earlier empty
		/// result shows again once rows exist.
		/// </summary>
		public void GetTestimonials()
		{
			lblMessage.Text = "";
			dgTestimonials.Visible = true;
			clsAdmin objTest=new clsAdmin();
			dgTestimonials.DataSource=objTest.GetTestimonials();
			dgTestimonials.DataBind();
			
			// With no rows, the empty grid is hidden and a message is shown in its place.
			if(dgTestimonials.Items.Count == 0)
			{
				lblMessage.Text = "There are no Testimonials";
				dgTestimonials.Visible = false;
			}
				objTest.dbclose();
				objTest=null;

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
			this.dgTestimonials.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgTestimonials_PageChaged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
		/// <summary>
		/// Binds only on the first request. Postbacks rely on view state, and paging rebinds
		/// through its handler.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
				this.GetTestimonials();
		}
	}
}
