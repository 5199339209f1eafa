namespace Classic.valbeVo
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Form page where staff add a testimonial; a save result of 0 sends them to the list, any
	/// other result shows the error on lblMsg.
	/// </summary>
	public class add_testimonial : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrDescription;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrLocation;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrName;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrPdate;
		protected System.Web.UI.WebControls.ValidationSummary valsTestimonials;
		protected System.Web.UI.WebControls.ImageButton ibtnAddNew;
		protected System.Web.UI.WebControls.Label lblMsg;

		#region Member Event Handlers

		private void ibtnAddNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Server-side check of the required-field validators; an empty field skips the save.
			if (Page.IsValid)
			{
				clsAdmin objAdmin = new clsAdmin();

				objAdmin.VcName = txtName.Text;
				objAdmin.VcLocation = txtLocation.Text;
				// Only presence is validated, so text that is not a date is reported on lblMsg.
				DateTime dtPost;
				if (!DateTime.TryParse(txtDate.Text, out dtPost))
				{
					lblMsg.Text = "Please enter a valid date.";
					objAdmin.dbclose();
					objAdmin = null;
					return;
				}
				objAdmin.DtPost = dtPost;
				objAdmin.VcDescription = txtDescription.Text;
				if(objAdmin.TestimonialInsert() == 0)
				{
					// Close objAdmin. 
					objAdmin.dbclose();
					// Release objAdmin.
					objAdmin = null;
					// Redirect ends the response, so the dbclose below runs only on the error
					// path.
					Response.Redirect("testimonials_list.aspx?nav=TSM&type=addTest");
				}
				else
					{
						// The page stays on the form so the entered values can be corrected.
						lblMsg.Text = objAdmin.VcErrorMsg;			
					}	
				// Close objAdmin. 
				objAdmin.dbclose();
				// Release objAdmin.
				objAdmin = null;
			}
		}

		#endregion

		#region General Event Handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
				{
				}
		}

		#endregion

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so the Click and Load handlers are wired before base
			// raises Init.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtnAddNew.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnAddNew_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
