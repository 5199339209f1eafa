/*
 * Code-behind for a sample page that displays the HTML submitted from an embedded editor control.
 * The submitted-data block starts hidden on the first request. When the submit button posts back,
 * the block is shown with the control's value in a text area.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FredCK.FCKeditorV2.Samples
{
	public class sample03 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputButton btnSubmit ;
		protected System.Web.UI.HtmlControls.HtmlGenericControl eSubmittedDataBlock  ;
		protected System.Web.UI.HtmlControls.HtmlTextArea txtSubmitted  ;
		protected FredCK.FCKeditorV2.Samples.sample031 MyCustomControl ;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if ( this.Page.IsPostBack )
				return ;

			eSubmittedDataBlock.Visible = false ;
		}

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.btnSubmit.ServerClick += new System.EventHandler(this.btnSubmit_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void btnSubmit_ServerClick(object sender, System.EventArgs e)
		{
			eSubmittedDataBlock.Visible = true ;
			// HTML-encoding makes the submitted markup appear as literal text inside the text area
			// instead of being parsed as HTML.
			txtSubmitted.Value = HttpUtility.HtmlEncode( MyCustomControl.GetFCKeditorValue() ) ;
		}
	}
}
